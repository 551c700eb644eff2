/*
 * Decides, per table code, whether a table can be produced, by joining Val checks on named inputs
 * into one boolean rule. The override tests the code against a fixed sequence of case-sensitive
 * comparisons and returns the rule of the first match. Every listed rule requires DATAFILE. Most
 * also need TOTCONS and payment inputs, while the MACRO codes need their own CUST inputs instead.
 * custom_table calls back into the same method for the MACRO codes, and any unmatched code goes to
 * the base class.
 */
using ValidationBuilder;

namespace VelnoTro.Modules.Finhealth
{
    public class FinhealthValidator : TablesValidator 
    {
        /// <summary>
        /// A null or unlisted tableName matches none of the comparisons and falls through to the
        /// base result.
        /// </summary>
        public override bool IsTableFeasible(string tableName)
        {
			if (tableName == "stats")
				return	Val("DATAFILE") && Val("DATAFILE");
			
			// thhc and tindc share a core: DATAFILE, TOTCONS and any one of TAX, SOCCONT, PRICONT
			// or OOP. f1 to f3 use that core alone. For example, TAX with REGION satisfies thhc,
			// but tindc would still need GENDER, AGE, EDUCAT, STATUS or CUSTOMIND.
			if (tableName == "thhc")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && 
						(Val("TAX") || Val("SOCCONT") || Val("PRICONT") || Val("OOP")) && 
						(Val("URBAN") || Val("REGION") || Val("INSCAT") || Val("CUSTOMHH"));

			if (tableName == "tindc")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && 
						(Val("TAX") || Val("SOCCONT") || Val("PRICONT") || Val("OOP")) && 
						(Val("GENDER") || Val("AGE") || Val("EDUCAT") || Val("STATUS") || Val("CUSTOMIND"));

			if (tableName == "f1")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && 
						(Val("TAX") || Val("SOCCONT") || Val("PRICONT") || Val("OOP"));

			if (tableName == "f2a")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && 
						(Val("TAX") || Val("SOCCONT") || Val("PRICONT") || Val("OOP"));

			if (tableName == "f2b")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && 
						(Val("TAX") || Val("SOCCONT") || Val("PRICONT") || Val("OOP"));

			if (tableName == "f3")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && 
						(Val("TAX") || Val("SOCCONT") || Val("PRICONT") || Val("OOP"));

			// From f4 to g192 the any-of payment group gives way to one fixed input. That input is
			// OOP for every code but g161, which takes TAX. f5 and f7 add NONFOOD, and f8 and g192
			// add PLINE.
			if (tableName == "f4")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP");

			if (tableName == "f5")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP") && Val("NONFOOD");

			if (tableName == "f6")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP");

			if (tableName == "f7")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP") && Val("NONFOOD");

			if (tableName == "f8")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("PLINE") && Val("OOP");

			if (tableName == "g161")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("TAX");

			if (tableName == "g162")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP");

			if (tableName == "g182")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP");

			if (tableName == "g16")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("OOP");

			if (tableName == "g192")
				return	Val("DATAFILE") && 
						Val("TOTCONS") && Val("PLINE") && Val("OOP");

			// The MACRO codes drop TOTCONS except MACRO9 to MACRO11, which also need PLINE. Each
			// one needs its own CUST input plus output inputs such as CUSTOUT, CUSTCOL or CUSTROW,
			// and MACRO15 needs WEIGHTS.
			if (tableName == "MACRO1")
				return	Val("DATAFILE") && 
						Val("CUSTMEAN") && Val("CUSTOUT");

			if (tableName == "MACRO2")
				return	Val("DATAFILE") && 
						Val("CUSTMEDIAN") && Val("CUSTOUT");

			if (tableName == "MACRO3")
				return	Val("DATAFILE") && 
						Val("CUSTTOTAL") && Val("CUSTOUT");

			if (tableName == "MACRO4")
				return	Val("DATAFILE") && 
						Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2");

			if (tableName == "MACRO5")
				return	Val("DATAFILE") && 
						Val("CUSTROWPROP") && Val("CUSTCOL");

			if (tableName == "MACRO6")
				return	Val("DATAFILE") && 
						Val("CUSTCOLPROP") && Val("CUSTROW");

			if (tableName == "MACRO7")
				return	Val("DATAFILE") && 
						Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT");

			if (tableName == "MACRO8")
				return	Val("DATAFILE") && 
						Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT");

			if (tableName == "MACRO9")
				return	Val("DATAFILE") && 
						Val("CUSTP0") && Val("TOTCONS") && Val("PLINE");

			if (tableName == "MACRO10")
				return	Val("DATAFILE") && 
						Val("CUSTP1") && Val("TOTCONS") && Val("PLINE");

			if (tableName == "MACRO11")
				return	Val("DATAFILE") && 
						Val("CUSTP2") && Val("TOTCONS") && Val("PLINE");

			if (tableName == "MACRO12")
				return	Val("DATAFILE") && 
						Val("CUSTGINI") && Val("CUSTOUT");

			if (tableName == "MACRO13")
				return	Val("DATAFILE") && 
						Val("CUSTTHEIL") && Val("CUSTOUT");

			if (tableName == "MACRO14")
				return	Val("DATAFILE") && 
						Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2");

			if (tableName == "MACRO15")
				return	Val("DATAFILE") && 
						Val("CUSTCOUNTW") && Val("WEIGHTS");

			// When ISSTATA fails its check, DATAFILE and CUSTOMT suffice. When it passes, at least
			// one MACRO rule must also hold. For example, with only ISSTATA, DATAFILE, CUSTOMT,
			// CUSTMEAN and CUSTOUT passing, MACRO1 holds and the table is feasible. Drop CUSTMEAN
			// and no MACRO rule holds. The recursion is one level deep because the MACRO branches
			// never call back.
			if (tableName == "custom_table")
				return	Val("DATAFILE") && 
						Val("CUSTOMT") && 
						(  !Val("ISSTATA") || 
							IsTableFeasible("MACRO1") || IsTableFeasible("MACRO2") || 
							IsTableFeasible("MACRO3") || IsTableFeasible("MACRO4") || 
							IsTableFeasible("MACRO5") || IsTableFeasible("MACRO6") || 
							IsTableFeasible("MACRO7") || IsTableFeasible("MACRO8") || 
							IsTableFeasible("MACRO9") || IsTableFeasible("MACRO10") || 
							IsTableFeasible("MACRO11") || IsTableFeasible("MACRO12") || 
							IsTableFeasible("MACRO13") || IsTableFeasible("MACRO14") || 
							IsTableFeasible("MACRO15"));

			// Differently cased codes such as Macro1 also end up here.
			return base.IsTableFeasible (tableName);
        }
    }
}
