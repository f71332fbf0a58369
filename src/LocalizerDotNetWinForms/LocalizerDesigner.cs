using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace LocalizerDotNetWinForms
{
    public class LocalizerDesigner : ComponentDesigner
    {
        public override void Initialize(IComponent c)
        {
            base.Initialize(c);

            IDesignerHost h = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (h == null)
            {
                return;
            }
            var w = (h.Container.Components.GetType().GetProperty("InnerList",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
                .GetValue(h.Container.Components, null)) as ArrayList;

            if (w == null)
            {
                return;
            }

            if( w.IndexOf(c) <= 1)
            {
                return;
            }
            w.Remove(c);
            w.Insert(0, c);
        }
    }
}
