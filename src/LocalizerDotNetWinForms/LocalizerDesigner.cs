/*
 * At design time, moves the localizer component toward the front of the designer container's
 * component list.
 */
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
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (host == null)
            {
                return;
            }
            // Reaches the collection's non-public InnerList through reflection so that the order
            // can be changed in place; a value that is not an ArrayList gives null.
            var components = (host.Container.Components.GetType().GetProperty("InnerList",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
                .GetValue(host.Container.Components, null)) as ArrayList;

            if (components == null)
            {
                return;
            }

            // A component at index 0 or 1, or one that is not found, stays where it is; any other
            // component is removed and reinserted at index 0.
            if( components.IndexOf(component) <= 1)
            {
                return;
            }
            components.Remove(component);
            components.Insert(0, component);
        }
    }
}
