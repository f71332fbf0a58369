/*
 * Marker component whose designer and serializer are replaced; the generated code calls
 * GetResourceManager so the form's resources come from a LocalizeResourceManager bound to the
 * given type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using LocalizerDotNetAPI;
using System.ComponentModel.Design.Serialization;

namespace LocalizerDotNetWinForms
{
    [Designer(typeof(LocalizerDesigner))]
    [DesignerSerializer(typeof(LocalizerSerializer), typeof(CodeDomSerializer))]
    public class LocalizerComponent : Component
    {

        public static void GetResourceManager(Type type, out ComponentResourceManager resourceManager )
        {
            resourceManager = new LocalizeResourceManager(type);
        }


    }

  
}
