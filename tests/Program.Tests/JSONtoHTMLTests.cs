/*
 * Each test makes a fresh temporary directory, writes its input there, runs the converter through
 * Run with a chosen LANG, and checks the printed output or the HTML file written. Convert lets the
 * JSON be written inline with single quotes and reads back out/report.html. The translation test
 * writes fr.txt into the Localization folder beside the test binaries. The converter runs from
 * that same folder, so it reads this file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Program.Tests
{
    // Runs JSONtoHTML.exe as its users do, under Mono, on reports written as the exporter writes them (UTF-16).
    public class JSONtoHTMLTests
    {
        /// <summary>
        /// JSONtoHTML.exe is expected in this directory, and Localization files written here apply
        /// to it.
        /// </summary>
        private static readonly string ProgramDirectory = AppDomain.CurrentDomain.BaseDirectory;

        private static string Run(string directory, string lang, params string[] arguments)
        {
            // Arguments are joined with spaces and not quoted one by one, so callers add their own
            // quotes, as in /html:"out/report.html".
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramDirectory, "JSONtoHTML.exe") + "\" " + string.Join(" ", arguments))
            {
                WorkingDirectory = directory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // LC_ALL would override LANG under POSIX locale rules, so it is removed to let LANG
            // choose the culture.
            start.EnvironmentVariables.Remove("LC_ALL");
            start.EnvironmentVariables["LANG"] = lang;
            using (var process = Process.Start(start))
            {
                // Standard output is read to the end before waiting, so the child cannot block on
                // a full pipe while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The usage cases must exit with 0 too, or the test fails here.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        private static string Convert(string json, string lang = "C")
        {
            string directory = NewDirectory();
            // Every apostrophe becomes a double quote, so the test JSON cannot hold a literal
            // apostrophe. Encoding.Unicode writes UTF-16 with a byte order mark.
            File.WriteAllText(Path.Combine(directory, "report.json"), json.Replace('\'', '"'), Encoding.Unicode);
            // The test never creates the out subdirectory, so the converter has to create it.
            Run(directory, lang, "/json:report.json", "/html:\"out/report.html\"");
            return File.ReadAllText(Path.Combine(directory, "out", "report.html"));
        }

        private static string NewDirectory()
        {
            // A GUID name keeps runs from sharing files. The directories are not deleted
            // afterwards.
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// The two cases are no arguments at all and a JSON file with no HTML file.
        /// </summary>
        [Theory]
        [InlineData()]
        [InlineData("/json:report.json")]
        public void WithoutBothFilesItPrintsItsUsageAndWritesNothing(params string[] arguments)
        {
            string directory = NewDirectory();
            string output = Run(directory, "C", arguments);
            Assert.StartsWith("Converts exported JSON files to HTML.", output);
            Assert.Contains("JSONtoHTML.exe /json:\"<file.json>\" /html:\"<file.html>\"", output);
            // Not even the out directory may appear.
            Assert.Empty(Directory.GetFileSystemEntries(directory));
        }

        /// <summary>
        /// Each row gives a report, its key (expected as both title and caption), and a fragment of
        /// cells. ArticlesReport's code shows up escaped inside a read-only textarea.
        /// ControlsReport's screenshot becomes a JPEG data URI. List items go into a second table
        /// captioned ListItemsReport, with their level in the Row column.
        /// </summary>
        [Theory]
        [InlineData("{'ARIALive':[{'Time':'10:00','URL':'u','ARIALive':'polite','UpdateText':'cell'}]}", "ARIALive", "<td>cell</td>")]
        [InlineData("{'SpeechViewer':[{'Time':'10:00','Context':'c','Text':'cell','RichText':'r'}]}", "SpeechViewer", "<td>cell</td>")]
        [InlineData("{'ArticlesReport':[{'speech':'cell','id':'a','code':'PGI+eDwvYj4='}]}", "ArticlesReport", "<td><textarea readonly=\"readonly\">&lt;b&gt;x&lt;/b&gt;</textarea></td>")]
        [InlineData("{'ControlsReport':[{'role':'button','speech':'cell','screenshot':'AAAA','id':'b','code':''}]}", "ControlsReport", "<td><img src=\"data:image/jpeg;base64,AAAA\" /></td>")]
        [InlineData("{'FramesReport':[{'speech':'s','source':'cell','id':'f','code':''}]}", "FramesReport", "<td>cell</td>")]
        [InlineData("{'GraphicsReport':[{'speech':'s','screenshot':'','href':'cell.png','id':'g','code':''}]}", "GraphicsReport", "<td>cell.png</td>")]
        [InlineData("{'HeadingsReport':[{'speech':'cell','level':2,'screenshot':'','id':'h','code':''}]}", "HeadingsReport", "<td>cell</td><td>2</td>")]
        [InlineData("{'LinksReport':[{'speech':'s','href':'cell','screenshot':'','id':'l','code':''}]}", "LinksReport", "<td>cell</td>")]
        [InlineData("{'ListsReport':[{'table':1,'speech':'list','name':'n','id':'l','code':''}],'ListItemsReport':[{'table':1,'level':3,'speech':'item','id':'i','code':''}]}", "ListsReport", "<caption>ListItemsReport</caption><tr><th>Table</th><th>Row</th><th>JAWS Speech Output</th><th>ID</th><th>Code</th></tr><tr><td>1</td><td>3</td><td>item</td>")]
        [InlineData("{'RegionsReport':[{'role':'banner','speech':'cell','id':'r','code':''}]}", "RegionsReport", "<td>banner</td><td>cell</td>")]
        [InlineData("{'TablesReport':[{'table':'t','row':2,'column':3,'header':'h','speechbyline':'cell','speechbycolumn':'c','speechbyrow':'r','id':'t','code':''}]}", "TablesReport", "<td>2</td><td>3</td><td>h</td><td>cell</td>")]
        [InlineData("{'SayAllFlowReport':[{'speech':'cell','id':'s','code':''}]}", "SayAllFlowReport", "<td>cell</td>")]
        [InlineData("{'SayAllTableReport':[{'line':'7','speech':'cell','id':'s','code':''}]}", "SayAllTableReport", "<td>7</td><td>cell</td>")]
        public void EachReportKindBecomesAnHTMLTable(string json, string title, string cells)
        {
            string html = Convert(json);
            Assert.Contains("<title>" + title + "</title>", html);
            Assert.Contains("<caption>" + title + "</caption>", html);
            Assert.Contains(cells, html);
        }

        /// <summary>
        /// The lookup for fr-FR falls back to fr.txt, since no fr-FR.txt is written. Headers with
        /// no entry, such as JAWS Speech Output, stay in English.
        /// </summary>
        [Fact]
        public void WithATranslationItsHelpAndColumnHeadersAreTranslated()
        {
            Directory.CreateDirectory(Path.Combine(ProgramDirectory, "Localization"));
            File.WriteAllText(Path.Combine(ProgramDirectory, "Localization", "fr.txt"),
                "Converts exported JSON files to HTML.\tConvertit les fichiers JSON en HTML.\nRole\tRôle\n", Encoding.UTF8);
            Assert.StartsWith("Convertit les fichiers JSON en HTML.", Run(NewDirectory(), "fr_FR.UTF-8"));
            string html = Convert("{'RegionsReport':[{'role':'banner','speech':'s','id':'r','code':''}]}", "fr_FR.UTF-8");
            Assert.Contains("<th>Rôle</th><th>JAWS Speech Output</th>", html);
        }
    }
}
