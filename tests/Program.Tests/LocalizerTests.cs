/*
 * Tests Localizer's fallback order, Form1's texts under two cultures, and the code that
 * DesignerLoader writes. InCulture sets the thread's UI culture for one action and puts it back
 * even when an assertion throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using LocalizerDotNetAPI;
using LocalizerDotNetWinForms;
using LocalizerDotNetWinForms.Example;
using Xunit;

namespace Program.Tests
{
    public class LocalizerTests
    {
        private static void InCulture(string name, Action action)
        {
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Fact]
        public void TheCulturesFileWinsThenItsNeutralParentThenTheDefault()
        {
            string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization");
            Directory.CreateDirectory(directory);
            // Localizer caches each culture's table the first time it is used. These files must
            // therefore exist before anything in the process looks up it-IT or it.
            File.WriteAllText(Path.Combine(directory, "it-IT.txt"), "both\tit-IT\n");
            File.WriteAllText(Path.Combine(directory, "it.txt"), "both\tit\nparent\tit\n");
            InCulture("it-IT", () =>
            {
                // "both" appears in both files, so the culture's own file wins. "parent" is only
                // in it.txt, and "nowhere" is in neither file.
                Assert.Equal("it-IT", Localizer.Localize("both", "default"));
                Assert.Equal("it", Localizer.Localize("parent", "default"));
                Assert.Equal("default", Localizer.Localize("nowhere", "default"));
            });
        }

        /// <summary>
        /// The expected strings are what Form1's resources give for each culture.
        /// </summary>
        [Theory]
        [InlineData("de-DE", "Lokalisiertes Formular", "Hallo, Welt!", "Drück mich")]
        [InlineData("en-US", "Localized form", "Hello, world!", "Press me")]
        public void Form1ShowsItsTextsTranslatedWhereATranslationExists(string culture, string form, string label, string button)
        {
            InCulture(culture, () =>
            {
                using (var form1 = new Form1())
                {
                    Assert.Equal(form, form1.Text);
                    Assert.Equal(label, form1.Controls["label1"].Text);
                    Assert.Equal(button, form1.Controls["button1"].Text);
                }
            });
        }

        [Fact]
        public void TheDesignerPutsTheLocalizerFirstAndWritesItsGetResourceManagerCall()
        {
            var loader = new DesignerLoader();
            // The LocalizerComponent has to be the first component in the container, even though
            // the button was created before it.
            Assert.IsType<LocalizerComponent>(loader.Design().Container.Components[0]);
            int call = loader.Code.IndexOf("LocalizerDotNetWinForms.LocalizerComponent.GetResourceManager(typeof(Form1), out resources);");
            // The range check fails if the call is missing (IndexOf returns -1) or if it comes
            // after the first assignment to the button's text.
            Assert.InRange(call, 0, loader.Code.IndexOf("this.button1.Text"));
        }
    }
}
