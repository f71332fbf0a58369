/*
 * Extends the standard component resource manager: after the usual resources are applied to an
 * object, each allowed string property is looked up again and replaced with the localizer's
 * result.
 */
using LocalizerDotNetAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace LocalizerDotNetWinForms
{
    public class LocalizeResourceManager : ComponentResourceManager
    {

        public LocalizeResourceManager() : base()
        { }

        public LocalizeResourceManager(Type t) : base(t)
        { }

        public override void ApplyResources(object value, string objectName, CultureInfo culture)
        {
            base.ApplyResources(value, objectName, culture);
            foreach (var prop in value.GetType().GetProperties())
            {
                String member = prop.Name;
                if (AllowableProperties.List.Contains(member))
                {
                    // The key follows the designer's resource naming; for example, objectName
                    // "button1" and member "Text" give "button1.Text".
                    String usedKey = String.Format("{0}.{1}", objectName, member);
                    var obj = GetObject(usedKey);
                    // A missing (null) or non-string resource is skipped, so the value set by the
                    // base call stays.
                    if (obj is String)
                    {                                               
                        String localization = Localizer.Localize(usedKey, (string)obj);

                        PropertyInfo propInfo = value.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
                        // A read-only property is left unchanged.
                        if (null != propInfo && propInfo.CanWrite)
                        {
                            propInfo.SetValue(value, localization, null);
                        }
                    }
                }
            }
        }

        
    }
}
