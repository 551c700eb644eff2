using System.Collections;

namespace DSContainer.Core.Variables
{
	/// <summary>
	/// Provides a list of internally and externally reserved
	/// Stata variable names for use in determining whether a
	/// dataset variable name is valid when it is brought in to
	/// a %DaVinciDS container.
	/// </summary>
	public class StataVariablesBlacklist
	{
		/// <summary>
		/// Shared by all callers and stays null until List is first read.
		/// </summary>
		private static Hashtable _list;
		/// <summary>
		/// Built on the first lookup and reused by every later call; the contents do not change
		/// after CreateList returns.
		/// </summary>
		private static Hashtable List { get { return _list ?? (_list = CreateList()); } }
		// always returns the same list so only need create it once
		private static Hashtable CreateList()
		{
			// Hashtable uses the default string comparer, so matches are exact and case-sensitive:
			// "STR5" is not treated as reserved here.
			Hashtable tmphash = new Hashtable();

			// internal Stata variable names
			string[] list_of_bad_internal_stata_names =
			{
				"_all",
				"_b",
				"byte",
				"_coef",
				"_cons",
				"double",
				"float",
				"if",
				"in",
				"int",
				"long",
				"_pi",
				"_pred",
				"_rc",
				"_se",
				"_skip",
				"_n",
				"_N",
				"_uniform",
				"using",
				"with"
			};
			// external Stata variable names
			string[] list_of_bad_external_stata_names = 
			{
				"str0",
				"str1",
				"str2",
				"str3",
				"str4",
				"str5",
				"str6",
				"str7",
				"str8",
				"str9",
				"str10",
				"str11",
				"str12",
				"str13",
				"str14",
				"str15",
				"str16",
				"str17",
				"str18",
				"str19",
				"str20",
				"str21",
				"str22",
				"str23",
				"str24",
				"str25",
				"str26",
				"str27",
				"str28",
				"str29",
				"str30",
				"str31",
				"str32",
				"str33",
				"str34",
				"str35",
				"str36",
				"str37",
				"str38",
				"str39",
				"str40",
				"str41",
				"str42",
				"str43",
				"str44",
				"str45",
				"str46",
				"str47",
				"str48",
				"str49",
				"str50",
				"str51",
				"str52",
				"str53",
				"str54",
				"str55",
				"str56",
				"str57",
				"str58",
				"str59",
				"str60",
				"str61",
				"str62",
				"str63",
				"str64",
				"str65",
				"str66",
				"str67",
				"str68",
				"str69",
				"str70",
				"str71",
				"str72",
				"str73",
				"str74",
				"str75",
				"str76",
				"str77",
				"str78",
				"str79",
				"str80",
				"str81",
				"str82",
				"str83",
				"str84",
				"str85",
				"str86",
				"str87",
				"str88",
				"str89",
				"str90",
				"str91",
				"str92",
				"str93",
				"str94",
				"str95",
				"str96",
				"str97",
				"str98",
				"str99",
				"str100",
				"str101",
				"str102",
				"str103",
				"str104",
				"str105",
				"str106",
				"str107",
				"str108",
				"str109",
				"str110",
				"str111",
				"str112",
				"str113",
				"str114",
				"str115",
				"str116",
				"str117",
				"str118",
				"str119",
				"str120",
				"str121",
				"str122",
				"str123",
				"str124",
				"str125",
				"str126",
				"str127",
				"str128",
				"str129",
				"str130",
				"str131",
				"str132",
				"str133",
				"str134",
				"str135",
				"str136",
				"str137",
				"str138",
				"str139",
				"str140",
				"str141",
				"str142",
				"str143",
				"str144",
				"str145",
				"str146",
				"str147",
				"str148",
				"str149",
				"str150",
				"str151",
				"str152",
				"str153",
				"str154",
				"str155",
				"str156",
				"str157",
				"str158",
				"str159",
				"str160",
				"str161",
				"str162",
				"str163",
				"str164",
				"str165",
				"str166",
				"str167",
				"str168",
				"str169",
				"str170",
				"str171",
				"str172",
				"str173",
				"str174",
				"str175",
				"str176",
				"str177",
				"str178",
				"str179",
				"str180",
				"str181",
				"str182",
				"str183",
				"str184",
				"str185",
				"str186",
				"str187",
				"str188",
				"str189",
				"str190",
				"str191",
				"str192",
				"str193",
				"str194",
				"str195",
				"str196",
				"str197",
				"str198",
				"str199",
				"str200",
				"str201",
				"str202",
				"str203",
				"str204",
				"str205",
				"str206",
				"str207",
				"str208",
				"str209",
				"str210",
				"str211",
				"str212",
				"str213",
				"str214",
				"str215",
				"str216",
				"str217",
				"str218",
				"str219",
				"str220",
				"str221",
				"str222",
				"str223",
				"str224",
				"str225",
				"str226",
				"str227",
				"str228",
				"str229",
				"str230",
				"str231",
				"str232",
				"str233",
				"str234",
				"str235",
				"str236",
				"str237",
				"str238",
				"str239",
				"str240",
				"str241",
				"str242",
				"str243",
				"str244",
			};
			// init Hashtable
			foreach (string entry in list_of_bad_internal_stata_names)
			{
				// Only key presence matters and the stored value is never read as a bool; a name
				// listed twice simply overwrites its own entry.
				tmphash[entry] = true;
			}
			// The external names run from str0 through str244, the same 244 upper bound that
			// GetVarType uses for string type ids.
			foreach (string entry in list_of_bad_external_stata_names)
			{
				tmphash[entry] = true;
			}
			// IsBlacklisted passes varName straight to the Hashtable indexer, which throws
			// ArgumentNullException for a null name, so callers must not pass null.
			return tmphash;
		}

		/// <summary>
		/// Returns true if the variable name specified is a Stata
		/// reserved variable name.  This is case-sensitive.
		/// </summary>
		/// <param name="varName">The variable name to check.</param>
		/// <returns>
		/// Returns true if the variable name specified is a Stata
		/// reserved variable name.  This is case-sensitive.
		/// </returns>
		public static bool IsBlacklisted(string varName)
		{
			// the key value lookup in the hash table
			// will be true if the key is found
			return (null != List[varName]);
		}
	}
}
