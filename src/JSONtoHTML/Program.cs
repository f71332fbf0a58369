/*
 * Converts a JSON table export into one HTML page. Main reads the json: and html: paths from the
 * command line. Convert reads the JSON text and picks a writer from the root key the text starts
 * with, and that writer deserializes the rows with DataContractJsonSerializer. Each writer then
 * calls the same helpers in a fixed order: page start, table start with a header row, one tr per
 * row, table end, page end. The helpers share only the XmlWriter, whose open elements they push
 * and pop, so every Start call must be matched by its End call in reverse order.
 */
using LocalizerDotNetAPI;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;

namespace JSONtoHTML {
	/// <summary>
	/// Holds the table names, the localized strings and every conversion step; all members are
	/// static and pass only the XmlWriter between them.
	/// </summary>
	internal static class Program {

		/// <summary>
		/// Each of these names has two roles. It is the root JSON key that IsTableNamed looks for,
		/// and it is the text written into the page title and table caption. It must also match the
		/// array field name of the matching table class exactly, because that field is what the
		/// serializer fills.
		/// </summary>
		private const string ARIALiveName = "ARIALive";

		private const string SpeechViewerName = "SpeechViewer";

		private const string ArticlesReportName = "ArticlesReport";

		private const string ControlsReportName = "ControlsReport";

		private const string FramesReportName = "FramesReport";

		private const string GraphicsReportName = "GraphicsReport";

		private const string HeadingsReportName = "HeadingsReport";

		private const string LinksReportName = "LinksReport";

		private const string ListItemsReportName = "ListItemsReport";

		private const string ListsReportName = "ListsReport";

		private const string RegionsReportName = "RegionsReport";

		private const string TablesReportName = "TablesReport";

		private const string SayAllTableReportName = "SayAllTableReport";

		private const string SayAllFlowReportName = "SayAllFlowReport";

		/// <summary>
		/// Every getter calls Localizer.Localize with the English text on each access, and nothing
		/// is cached here. The first four feed ShowHelp and the rest become column headers.
		/// </summary>
		public static class LocalizedStrings {

			public static string Description {
				get {
					return Localizer.Localize("Converts exported JSON files to HTML.");
				}
			}

			public static string CommandLine {
				get {
					// Usage text only; Main accepts any single leading character before json: or
					// html:, not just the slash shown here.
					return Localizer.Localize("JSONtoHTML.exe /json:\"<file.json>\" /html:\"<file.html>\"");
				}
			}

			public static string JSONArgument {
				get {
					return Localizer.Localize("<file.json> specifies the full path to the JSON file to convert.");
				}
			}

			public static string HTMLArgument {
				get {
					return Localizer.Localize("<file.html> specifies the full path for the converted HTML file.");
				}
			}

			public static string AriaLive {
				get {
					return Localizer.Localize("Aria-live");
				}
			}

			public static string Code {
				get {
					return Localizer.Localize("Code");
				}
			}

			public static string Column {
				get {
					return Localizer.Localize("Column");
				}
			}

			public static string Context {
				get {
					return Localizer.Localize("Context");
				}
			}

			public static string Filename {
				get {
					return Localizer.Localize("Filename");
				}
			}

			public static string Header {
				get {
					return Localizer.Localize("Header");
				}
			}

			public static string HREF {
				get {
					return Localizer.Localize("HREF");
				}
			}

			public static string ID {
				get {
					return Localizer.Localize("ID");
				}
			}

			public static string Level {
				get {
					return Localizer.Localize("Level");
				}
			}

			public static string Line {
				get {
					return Localizer.Localize("Line");
				}
			}

			public static string Role {
				get {
					return Localizer.Localize("Role");
				}
			}

			public static string Row {
				get {
					return Localizer.Localize("Row");
				}
			}

			public static string ScreenShot {
				get {
					return Localizer.Localize("Screen Shot");
				}
			}

			public static string Source {
				get {
					return Localizer.Localize("Source");
				}
			}

			public static string Speech {
				get {
					// Header text used for the speech column in most of the reports below.
					return Localizer.Localize("JAWS Speech Output");
				}
			}

			public static string SpeechByColumn {
				get {
					return Localizer.Localize("JAWS Speech By Column");
				}
			}

			public static string SpeechByLine {
				get {
					return Localizer.Localize("JAWS Speech By Line");
				}
			}

			public static string SpeechByRow {
				get {
					return Localizer.Localize("JAWS Speech By Row");
				}
			}

			public static string Table {
				get {
					return Localizer.Localize("Table");
				}
			}

			public static string Text {
				get {
					return Localizer.Localize("Text");
				}
			}

			public static string Time {
				get {
					return Localizer.Localize("Time");
				}
			}

			public static string UpdateText {
				get {
					return Localizer.Localize("Update Text");
				}
			}

			public static string Url {
				get {
					return Localizer.Localize("URL");
				}
			}

		}

		[STAThread]
		private static void Main() {
			// An empty string means the switch was not given; if either is still blank after the
			// loop, help is shown instead of converting.
			var jsonFileName = "";
			var htmlFileName = "";
			// GetCommandLineArgs includes the executable path as its first element; it passes
			// through the loop unused unless it happens to look like a switch.
			foreach (var argument in Environment.GetCommandLineArgs()) {
				// Length must exceed 6 so that Substring(1, 5) fits and at least one character of
				// path follows the colon. Character 0 is the switch prefix and is not checked, so
				// /json:, -json: and xjson: all match, and the key comparison ignores case.
				// Example: /JSON:C:\in.json gives Substring(1, 5) = JSON: and a file name of
				// C:\in.json. A repeated switch overwrites the earlier value.
				if (argument.Length > 6) {
					if (string.Compare(argument.Substring(1, 5), "json:", true) == 0) {
						jsonFileName = argument.Substring(6);
						continue;
					}
					if (string.Compare(argument.Substring(1, 5), "html:", true) == 0) {
						htmlFileName = argument.Substring(6);
						continue;
					}
				}
			}
			// Whitespace-only paths count as missing, so the tool prints help and exits without
			// touching any file.
			if (string.IsNullOrWhiteSpace(jsonFileName) || string.IsNullOrWhiteSpace(htmlFileName)) {
				ShowHelp();
				return;
			}
			Convert(jsonFileName, htmlFileName);
		}

		/// <summary>
		/// Writes to the console only; Main returns straight after, so no output file is created
		/// when arguments are missing.
		/// </summary>
		private static void ShowHelp() {
			Console.WriteLine(LocalizedStrings.Description);
			Console.WriteLine();
			Console.WriteLine(LocalizedStrings.CommandLine);
			Console.WriteLine();
			Console.WriteLine(LocalizedStrings.JSONArgument);
			Console.WriteLine(LocalizedStrings.HTMLArgument);
		}

		private static void Convert(string jsonFileName, string htmlFileName) {
			// GetDirectoryName returns an empty string for a bare file name. In that case the file
			// goes to the current directory and no folder is created. CreateDirectory does nothing
			// if the folder already exists.
			var htmlDirectory = Path.GetDirectoryName(htmlFileName);
			if (!string.IsNullOrEmpty(htmlDirectory)) {
				Directory.CreateDirectory(htmlDirectory);
			}
			// The writer, and with it the output file, is created before the input is read or
			// matched. If the JSON matches no known name, the using block still disposes the
			// writer and leaves the file without any elements.
			using (var htmlWriter = XmlWriter.Create(htmlFileName)) {
				// The export is read as UTF-16 (Encoding.Unicode), though this StreamReader
				// constructor still follows a byte-order mark if one is present. The text is then
				// re-encoded as UTF-8 bytes so the serializer gets a stream, while the string is
				// kept for the prefix checks.
				var json = new StreamReader(jsonFileName, Encoding.Unicode).ReadToEnd();
				var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(json));
				// Names are tested in order and the first match wins. Each test includes the
				// closing quote and bracket, so ListsReport and ListItemsReport cannot be mistaken
				// for each other. Both of them route to WriteListsHTML, which reads the two list
				// arrays from one file.
				if (IsTableNamed(ARIALiveName, json)) {
					WriteARIALiveHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(SpeechViewerName, json)) {
					WriteSpeechViewerHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(ArticlesReportName, json)) {
					WriteArticlesHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(ControlsReportName, json)) {
					WriteControlsHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(FramesReportName, json)) {
					WriteFramesHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(GraphicsReportName, json)) {
					WriteGraphicsHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(HeadingsReportName, json)) {
					WriteHeadingsHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(LinksReportName, json)) {
					WriteLinksHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(ListItemsReportName, json) || IsTableNamed(ListsReportName, json)) {
					WriteListsHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(RegionsReportName, json)) {
					WriteRegionsHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(TablesReportName, json)) {
					WriteTablesHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(SayAllFlowReportName, json)) {
					WriteSayAllFlowHTML(htmlWriter, memoryStream);
				} else if (IsTableNamed(SayAllTableReportName, json)) {
					WriteSayAllTableHTML(htmlWriter, memoryStream);
				}
			}
		}

		private static bool IsTableNamed(string tableName, string json) {
			// A literal prefix test that allows no whitespace and no other key first: the text
			// must open exactly as {"LinksReport":[ for LinksReport to match. A leading space, a
			// line break after the brace, or a different first key all fail, and nothing is
			// converted.
			return json.StartsWith("{\"" + tableName + "\":[");
		}

		private static void WriteARIALiveHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = ARIALiveName;
			// The serializer fills the table's array field from the root object's key of the same
			// name; keys missing from a row leave that property null.
			var tableContents = (ARIALiveTable)new DataContractJsonSerializer(typeof(ARIALiveTable)).ReadObject(memoryStream);
			// The header order must match the order of the cell calls in the loop, since nothing
			// else ties a column to its header.
			var columnHeaders = new[] { LocalizedStrings.Time, LocalizedStrings.Url, LocalizedStrings.AriaLive, LocalizedStrings.UpdateText };
			// WriteHTMLStart leaves html and body open, and WriteTableStart leaves table open;
			// WriteTableEnd and WriteHTMLEnd close them in reverse order after the rows.
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.ARIALive) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.Time);
				WriteCell(htmlWriter, row.URL);
				WriteCell(htmlWriter, row.ARIALive);
				WriteCell(htmlWriter, row.UpdateText);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteSpeechViewerHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = SpeechViewerName;
			// Same steps as the ARIA-live writer: deserialize, write the headers, then one row per
			// array entry with cells in header order.
			var tableContents = (SpeechViewerTable)new DataContractJsonSerializer(typeof(SpeechViewerTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Time, LocalizedStrings.Context, LocalizedStrings.Text };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.SpeechViewer) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.Time);
				WriteCell(htmlWriter, row.Context);
				WriteCell(htmlWriter, row.Text);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteArticlesHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = ArticlesReportName;
			var tableContents = (ArticleTable)new DataContractJsonSerializer(typeof(ArticleTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Speech, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.ArticlesReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.id);
				// The code field holds base64 text, so it is decoded into a read-only text area
				// rather than written as it is.
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteControlsHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = ControlsReportName;
			var tableContents = (ControlTable)new DataContractJsonSerializer(typeof(ControlTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Role, LocalizedStrings.Speech, LocalizedStrings.ScreenShot, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.ControlsReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.role);
				WriteCell(htmlWriter, row.speech);
				// The screenshot becomes an inline image. An empty value still writes an empty
				// cell, so the later columns stay aligned with their headers.
				WriteImageCell(htmlWriter, row.screenshot);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteFramesHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = FramesReportName;
			// Frame rows have no screenshot, so every column except code is written as plain text.
			var tableContents = (FrameTable)new DataContractJsonSerializer(typeof(FrameTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Speech, LocalizedStrings.Source, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.FramesReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.source);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteGraphicsHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = GraphicsReportName;
			// Five columns with the image second; the cell calls follow the header array position
			// by position.
			var tableContents = (GraphicTable)new DataContractJsonSerializer(typeof(GraphicTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Speech, LocalizedStrings.ScreenShot, LocalizedStrings.Filename, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.GraphicsReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.speech);
				WriteImageCell(htmlWriter, row.screenshot);
				WriteCell(htmlWriter, row.href);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteHeadingsHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = HeadingsReportName;
			// The level value goes to whichever WriteCell overload matches its declared type,
			// string or int.
			var tableContents = (HeadingTable)new DataContractJsonSerializer(typeof(HeadingTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Speech, LocalizedStrings.Level, LocalizedStrings.ScreenShot, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.HeadingsReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.level);
				WriteImageCell(htmlWriter, row.screenshot);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteLinksHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = LinksReportName;
			// Link rows put the href text before the screenshot, in the same order as the headers.
			var tableContents = (LinkTable)new DataContractJsonSerializer(typeof(LinkTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Speech, LocalizedStrings.HREF, LocalizedStrings.ScreenShot, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.LinksReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.href);
				WriteImageCell(htmlWriter, row.screenshot);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteListsHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = ListsReportName;
			// ListTables carries both the ListsReport and ListItemsReport arrays, so one export
			// produces two tables on one page. The page title is ListsReport even when the file
			// was matched by its ListItemsReport key.
			var tableContents = (ListTables)new DataContractJsonSerializer(typeof(ListTables)).ReadObject(memoryStream);
			var listItemColumnHeaders = new[] { LocalizedStrings.Table, LocalizedStrings.Row, LocalizedStrings.Speech, LocalizedStrings.ID, LocalizedStrings.Code };
			var listColumnHeaders = new[] { LocalizedStrings.Table, LocalizedStrings.Speech, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, ListsReportName, listColumnHeaders);
			foreach (var row in tableContents.ListsReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.table);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			// The first table is closed before the second is opened, so the two tables follow each
			// other inside body instead of nesting.
			WriteTableEnd(htmlWriter);
			WriteTableStart(htmlWriter, ListItemsReportName, listItemColumnHeaders);
			foreach (var row in tableContents.ListItemsReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.table);
				WriteCell(htmlWriter, row.level);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteRegionsHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = RegionsReportName;
			var tableContents = (RegionTable)new DataContractJsonSerializer(typeof(RegionTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Role, LocalizedStrings.Speech, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.RegionsReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.role);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteTablesHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = TablesReportName;
			var tableContents = (TableTable)new DataContractJsonSerializer(typeof(TableTable)).ReadObject(memoryStream);
			// Nine headers, matched one for one by the nine cell calls in the loop below.
			var columnHeaders = new[] { LocalizedStrings.Table, LocalizedStrings.Row, LocalizedStrings.Column, LocalizedStrings.Header, LocalizedStrings.SpeechByLine, LocalizedStrings.SpeechByColumn, LocalizedStrings.SpeechByRow, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.TablesReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.table);
				WriteCell(htmlWriter, row.row);
				WriteCell(htmlWriter, row.column);
				WriteCell(htmlWriter, row.header);
				WriteCell(htmlWriter, row.speechbyline);
				WriteCell(htmlWriter, row.speechbycolumn);
				WriteCell(htmlWriter, row.speechbyrow);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteSayAllFlowHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = SayAllFlowReportName;
			// Three columns: speech and id as text, code decoded from base64.
			var tableContents = (SayAllFlowTable)new DataContractJsonSerializer(typeof(SayAllFlowTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Speech, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.SayAllFlowReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		private static void WriteSayAllTableHTML(XmlWriter htmlWriter, MemoryStream memoryStream) {
			string tableName = SayAllTableReportName;
			// The line value comes first and goes to the WriteCell overload that matches its type.
			var tableContents = (SayAllTableTable)new DataContractJsonSerializer(typeof(SayAllTableTable)).ReadObject(memoryStream);
			var columnHeaders = new[] { LocalizedStrings.Line, LocalizedStrings.Speech, LocalizedStrings.ID, LocalizedStrings.Code };
			WriteHTMLStart(htmlWriter, tableName);
			WriteTableStart(htmlWriter, tableName, columnHeaders);
			foreach (var row in tableContents.SayAllTableReport) {
				WriteRowStart(htmlWriter);
				WriteCell(htmlWriter, row.line);
				WriteCell(htmlWriter, row.speech);
				WriteCell(htmlWriter, row.id);
				WriteBase64Cell(htmlWriter, row.code);
				WriteRowEnd(htmlWriter);
			}
			WriteTableEnd(htmlWriter);
			WriteHTMLEnd(htmlWriter);
		}

		/// <summary>
		/// Opens html and head, writes a utf-8 meta charset and the title, closes head, and leaves
		/// body open for the tables. The XmlWriter's default settings encode the output as UTF-8,
		/// which matches the meta tag.
		/// </summary>
		private static void WriteHTMLStart(XmlWriter htmlWriter, string tableName) {
			htmlWriter.WriteStartElement("html");
			htmlWriter.WriteStartElement("head");
			htmlWriter.WriteStartElement("meta");
			htmlWriter.WriteAttributeString("charset", "utf-8");
			htmlWriter.WriteEndElement();
			htmlWriter.WriteStartElement("title");
			htmlWriter.WriteString(tableName);
			htmlWriter.WriteEndElement();
			htmlWriter.WriteEndElement();
			htmlWriter.WriteStartElement("body");
		}

		/// <summary>
		/// Closes body and then html. It must come after the last WriteTableEnd, because XmlWriter
		/// always closes the innermost open element.
		/// </summary>
		private static void WriteHTMLEnd(XmlWriter htmlWriter) {
			htmlWriter.WriteEndElement();
			htmlWriter.WriteEndElement();
		}

		/// <summary>
		/// border=1 draws cell borders without any CSS. The caption repeats the table name, and the
		/// header row of th cells goes directly inside table, with no thead, before any data rows.
		/// </summary>
		private static void WriteTableStart(XmlWriter htmlWriter, string tableName, string[] columnHeaders) {
			htmlWriter.WriteStartElement("table");
			htmlWriter.WriteAttributeString("border", "1");
			htmlWriter.WriteStartElement("caption");
			htmlWriter.WriteString(tableName);
			htmlWriter.WriteEndElement();
			WriteTableColumnHeaders(htmlWriter, columnHeaders);
		}

		/// <summary>
		/// Closes only one element, so every row must already be closed when it is called.
		/// </summary>
		private static void WriteTableEnd(XmlWriter htmlWriter) {
			htmlWriter.WriteEndElement();
		}

		private static void WriteRowStart(XmlWriter htmlWriter) {
			htmlWriter.WriteStartElement("tr");
		}

		private static void WriteRowEnd(XmlWriter htmlWriter) {
			htmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Cell start and end are separate methods so that image and base64 cells can place child
		/// elements between them.
		/// </summary>
		private static void WriteCellStart(XmlWriter htmlWriter) {
			htmlWriter.WriteStartElement("td");
		}

		private static void WriteCellEnd(XmlWriter htmlWriter) {
			htmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Puts all headers in a single tr; an empty array would produce an empty header row.
		/// </summary>
		private static void WriteTableColumnHeaders(XmlWriter htmlWriter, string[] columnHeaders) {
			WriteRowStart(htmlWriter);
			foreach (var columnHeader in columnHeaders) {
				WriteTableColumnHeader(htmlWriter, columnHeader);
			}
			WriteRowEnd(htmlWriter);
		}

		private static void WriteTableColumnHeader(XmlWriter htmlWriter, string columnHeader) {
			htmlWriter.WriteStartElement("th");
			htmlWriter.WriteString(columnHeader);
			htmlWriter.WriteEndElement();
		}

		/// <summary>
		/// WriteString escapes characters such as &lt; and &amp;, so speech text and URLs appear
		/// literally instead of being parsed as markup.
		/// </summary>
		private static void WriteCell(XmlWriter htmlWriter, string cell) {
			WriteCellStart(htmlWriter);
			htmlWriter.WriteString(cell);
			WriteCellEnd(htmlWriter);
		}

		/// <summary>
		/// Formats the integer with ToString (for example 3 becomes the cell text 3) and then uses
		/// the string overload.
		/// </summary>
		private static void WriteCell(XmlWriter htmlWriter, int cell) {
			WriteCell(htmlWriter, cell.ToString());
		}

		/// <summary>
		/// The value goes unchanged into a data:image/jpeg;base64 URI, and nothing checks its
		/// format. A null or empty value leaves the td empty.
		/// </summary>
		private static void WriteImageCell(XmlWriter htmlWriter, string cell) {
			WriteCellStart(htmlWriter);
			if (!string.IsNullOrEmpty(cell)) {
				htmlWriter.WriteStartElement("img");
				htmlWriter.WriteAttributeString("src", $"data:image/jpeg;base64,{cell}");
				htmlWriter.WriteEndElement();
			}
			WriteCellEnd(htmlWriter);
		}

		/// <summary>
		/// Decodes base64 to bytes and reads those bytes as UTF-8, then places the text in a
		/// read-only textarea so source markup shows as text. Example: PGI+ decodes to the bytes 3C
		/// 62 3E, the text &lt;b&gt;, which WriteString escapes so the page shows &lt;b&gt; rather
		/// than bold formatting. Input that is not valid base64 makes FromBase64String throw
		/// FormatException, which nothing here catches, so conversion stops partway.
		/// </summary>
		private static void WriteBase64Cell(XmlWriter htmlWriter, string cell) {
			WriteCellStart(htmlWriter);
			if (!string.IsNullOrEmpty(cell)) {
				// System.Convert is written out in full because the class's own Convert method
				// would otherwise hide it.
				var text = Encoding.UTF8.GetString(System.Convert.FromBase64String(cell));
				htmlWriter.WriteStartElement("textarea");
				htmlWriter.WriteAttributeString("readonly", "readonly");
				htmlWriter.WriteString(text);
				htmlWriter.WriteEndElement();
			}
			WriteCellEnd(htmlWriter);
		}

	}

	/// <summary>
	/// Each row class lists the keys of one JSON row object. DataMember uses the member name as the
	/// key, so names are case-sensitive and must match the export exactly. Keys absent from a row
	/// leave the property null, and unknown keys are ignored.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class ARIALiveRow {

		[DataMember]
		public string Time { get; set; }

		[DataMember]
		public string URL { get; set; }

		[DataMember]
		public string ARIALive { get; set; }

		[DataMember]
		public string UpdateText { get; set; }

	}

	/// <summary>
	/// Root object of an ARIA-live export; its single field name is the root key that Convert
	/// checks, and it holds the row array.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class ARIALiveTable {

		[DataMember]
		public ARIALiveRow[] ARIALive;

	}

	/// <summary>
	/// Keys of one speech viewer row; WriteSpeechViewerHTML writes Time, Context and Text in that
	/// order.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class SpeechViewerRow {

		[DataMember]
		public string Time { get; set; }

		[DataMember]
		public string Context { get; set; }

		[DataMember]
		public string Text { get; set; }

		[DataMember]
		public string RichText { get; set; }

	}

	[DataContract]
	[Obfuscation(Exclude = true)]
	public class SpeechViewerTable {

		[DataMember]
		public SpeechViewerRow[] SpeechViewer;

	}

	/// <summary>
	/// code holds base64 text that WriteBase64Cell decodes; speech and id are written as they are.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class ArticleRow {

		[DataMember]
		public string speech { get; set; }

		[DataMember]
		public string id { get; set; }

		[DataMember]
		public string code { get; set; }

	}

	[DataContract]
	[Obfuscation(Exclude = true)]
	public class ArticleTable {

		[DataMember]
		public ArticleRow[] ArticlesReport;

	}

	/// <summary>
	/// screenshot holds base64 JPEG data for WriteImageCell, and code holds base64 text for
	/// WriteBase64Cell.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class ControlRow {

		[DataMember]
		public string role { get; set; }

		[DataMember]
		public string speech { get; set; }

		[DataMember]
		public string screenshot { get; set; }

		[DataMember]
		public string id { get; set; }

		[DataMember]
		public string code { get; set; }

	}

	[DataContract]
	[Obfuscation(Exclude = true)]
	public class ControlTable {

		[DataMember]
		public ControlRow[] ControlsReport;

	}

	/// <summary>
	/// All fields are text except code, which is base64.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class FrameRow {

		[DataMember]
		public string speech { get; set; }

		[DataMember]
		public string source { get; set; }

		[DataMember]
		public string id { get; set; }

		[DataMember]
		public string code { get; set; }

	}

	[DataContract]
	[Obfuscation(Exclude = true)]
	public class FrameTable {

		[DataMember]
		public FrameRow[] FramesReport;

	}

	/// <summary>
	/// Same shape as ControlRow but with href in place of role; the writer outputs speech,
	/// screenshot, href, id and code in that order.
	/// </summary>
	[DataContract]
	[Obfuscation(Exclude = true)]
	public class GraphicRow {

		[DataMember]
		public string speech { get; set; }

		[DataMember]
		public string screenshot { get; set; }

		[DataMember]
		public string href { get; set; }

		[DataMember]
		public string id { get; set; }

		[DataMember]
		public string code { get; set; }
	}
}
