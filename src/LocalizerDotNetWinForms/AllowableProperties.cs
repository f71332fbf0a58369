/*
 * Holds the fixed property names whose resource strings LocalizeResourceManager sends through the
 * localizer after resources are applied.
 */
using System;
using System.Collections.Generic;

namespace LocalizerDotNetWinForms
{
    internal static class AllowableProperties
    {
        public static String[] List
        {
            get
            {
                return allowableProperties;
            }
        }
        static private String[] allowableProperties = { "Text" , "Content" };
    }
}
