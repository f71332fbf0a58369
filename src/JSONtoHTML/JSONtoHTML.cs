/*
 * Defines the data contracts that map report JSON onto C# objects. Most container classes hold one
 * array of rows under a report key, and each row carries its text fields plus id and code strings.
 * Every class is marked DataContract, so only members tagged DataMember are read or written, and
 * their exact, case-sensitive names are the JSON keys. A key missing from the input leaves its
 * member at the default, so arrays can come back null and ints zero.
 */
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;

namespace JSONtoHTML
{
	// CLASSES USED TO SERIALIZE
	[System.Reflection.Obfuscation(Exclude=true)] 
	
	// GRAPHICS ***********************************
	
	[DataContract] public class GraphicTable
	{
		/// <summary>
		/// The member name is the JSON key, so the input must call this array GraphicsReport,
		/// matching case exactly.
		/// </summary>
		[DataMember] public GraphicRow[] GraphicsReport;
	}

	// HEADINGS ***********************************
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class HeadingRow
	{
		[ DataMember ] public string speech { get; set; }
		/// <summary>
		/// If the input omits level it stays 0, which cannot be told apart from an explicit 0.
		/// </summary>
		[ DataMember ] public int level { get; set; }
		[ DataMember ] public string screenshot { get; set; }
        [ DataMember ] public string id { get; set; }
        [ DataMember ] public string code { get; set; }
    }

	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class HeadingTable
	{
		/// <summary>
		/// Callers should expect null here when the input has no HeadingsReport key, not an empty
		/// array.
		/// </summary>
		[DataMember] public HeadingRow[] HeadingsReport;
	}
	
	// LINKS **********************************************
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class LinkRow
	{
		[ DataMember ] public string speech { get; set; }
		[ DataMember ] public string href { get; set; }
		[ DataMember ] public string screenshot { get; set; }
        [ DataMember ] public string id { get; set; }
        [ DataMember ] public string code { get; set; }
	}

	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class LinkTable
	{
		[DataMember] public LinkRow[] LinksReport;
	}

	// LISTS************************************************
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class ListItemRow
	{
		/// <summary>
		/// The table number is an int here and in ListRow, whereas TableRow declares its table as a
		/// string.
		/// </summary>
		[ DataMember ] public int table { get; set; }
		[ DataMember ] public int level { get; set; }
		[ DataMember ] public string speech { get; set; }
        [ DataMember ] public string id { get; set; }
        [ DataMember ] public string code { get; set; }
    }

	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class ListRow
	{
		[ DataMember ] public int table { get; set; }
		[ DataMember ] public string speech { get; set; }
		[ DataMember ] public string name { get; set; }
        [ DataMember ] public string id { get; set; }
        [ DataMember ] public string code { get; set; }
    }

	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class ListTables
	{
		[DataMember] public ListItemRow[] ListItemsReport;
		/// <summary>
		/// Both arrays are filled from the same JSON object, each on its own; either is null when
		/// its key is absent.
		/// </summary>
		[DataMember] public ListRow[] ListsReport;
	}
	
	// REGIONS **************************************
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class RegionRow
	{
		[ DataMember ] public string role { get; set; }
		[ DataMember ] public string speech { get; set; }
        [ DataMember ] public string id { get; set; }
        [ DataMember ] public string code { get; set; }
    }
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class RegionTable
	{
		[DataMember] public RegionRow[] RegionsReport;
	}
	
	// TABLES ***************************************
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class TableRow
	{
		/// <summary>
		/// Unlike the list rows, table here is a string, so the JSON must supply a string value for
		/// it.
		/// </summary>
		[ DataMember ] public string table { get; set; }
		[ DataMember ] public int row { get; set; }
		[ DataMember ] public int column { get; set; }
		[ DataMember ] public string header { get; set; }
		/// <summary>
		/// Three speech texts are kept per cell, beside the row and column numbers above.
		/// </summary>
		[ DataMember ] public string speechbyline { get; set; }
		[ DataMember ] public string speechbycolumn { get; set; }
		[ DataMember ] public string speechbyrow { get; set; }
        [ DataMember ] public string id { get; set; }
        [ DataMember ] public string code { get; set; }
    }
	
	[System.Reflection.Obfuscation(Exclude=true)] 
	[DataContract] public class TableTable
	{
		[DataMember] public TableRow[] TablesReport;
	}

	[System.Reflection.Obfuscation(Exclude = true)]
	[DataContract]
	public class SayAllFlowRow
	{
		[DataMember] public string speech { get; set; }
		[DataMember] public string id { get; set; }
		[DataMember] public string code { get; set; }
	}

	[System.Reflection.Obfuscation(Exclude = true)]
	[DataContract]
	public class SayAllFlowTable
	{
		/// <summary>
		/// Like the other report arrays, this is a public field, not a property, yet DataMember
		/// still serializes it.
		/// </summary>
		[DataMember] public SayAllFlowRow[] SayAllFlowReport;
	}

	[System.Reflection.Obfuscation(Exclude = true)]
	[DataContract]
	public class SayAllTableRow
	{
		/// <summary>
		/// line is declared as text, not a number, unlike the integer row and column members of
		/// TableRow.
		/// </summary>
		[DataMember] public string line { get; set; }
		[DataMember] public string speech { get; set; }
		[DataMember] public string id { get; set; }
		[DataMember] public string code { get; set; }
	}

	[System.Reflection.Obfuscation(Exclude = true)]
	[DataContract]
	public class SayAllTableTable
	{
		[DataMember] public SayAllTableRow[] SayAllTableReport;
	}
}
