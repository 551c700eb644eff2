/*
 * Decides, by table name, whether a table or graph can be produced from the current values. Each
 * branch combines Val checks on named fields with and, or and not, and names matching no branch
 * fall through to the base TablesValidator. Some rules reuse others by calling IsTableFeasible
 * recursively: F9 to F11 need the WA rule, and custom_table, when Val("ISSTATA") holds, needs one
 * of F1 to F15.
 */
namespace VelnoTro.Modules.SP
{
    public class SPValidator : ValidationBuilder.TablesValidator
    {
        /// <summary>
        /// Branches are tested in order and the first matching name returns. Names are compared
        /// with exact, case-sensitive equality, so "Table1" matches nothing here and goes to the
        /// base class.
        /// </summary>
        public override bool IsTableFeasible(string tableName)
        {
           // Needs a data file plus one complete welfare pair, WELAGG with NMONWA or TOTCONS with
           // MONWA. For example, WELAGG set without NMONWA still passes if TOTCONS and MONWA are
           // both set.
           if(tableName == "WA")
           {
               return Val("DATAFILE") &&
                   (
                    (Val("WELAGG") && Val("NMONWA")) ||
                    (Val("TOTCONS") && Val("MONWA"))
                    );
           }

           if(tableName == "stats")
           {
               return Val("DATAFILE");
           }

           // Besides the welfare pair, needs HHID and URBAN, a complete poverty line pair (PLINE
           // with ABS, or NUM_RPLINE with REL), LBFT.SOME_LIST, and either INDLVL or HHSZ.
           if(tableName == "table1" || tableName == "table12" || tableName == "table17" || tableName == "graph2")
           {
               return Val("DATAFILE") &&
                   (Val("HHID") && Val("URBAN")) &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ"));
           }

           // table2a and table2b share one rule and differ only in ADJW2: table2a needs it unset,
           // table2b needs it set, so at most one of the two passes.
           if(tableName == "table2a")
           {
               return Val("DATAFILE") &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   !Val("ADJW2");
           }

           if(tableName == "table2b")
           {
               return Val("DATAFILE") &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("ADJW2");
           }

           // Unlike table1, HHID and URBAN are not required but MONEY is. The last group accepts a
           // poverty line pair, URBAN or REGION, so REGION alone with no poverty line still
           // qualifies.
           if(tableName == "table3" || tableName == "table7" || tableName == "table8" || tableName == "table9")
           {
               return Val("DATAFILE") &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("MONEY") &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))
                    || Val("URBAN") || Val("REGION"));
           }

           // Same as the table3 rule, except GENDER can also satisfy the last group.
           if(tableName == "table4")
           {
               return Val("DATAFILE") &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("MONEY") &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))
                    || Val("URBAN") || Val("GENDER") || Val("REGION"));
           }

           // Same as the table4 rule but without the MONEY requirement.
           if(tableName == "table5" || tableName == "table6")
           {
               return Val("DATAFILE") &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))
                    || Val("URBAN") || Val("GENDER") || Val("REGION"));
           }

           // Needs MONEY and a complete poverty line pair; URBAN, GENDER or REGION cannot stand in
           // for it here.
           if(tableName == "table10" || tableName == "table11")
           {
               return Val("DATAFILE") &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("MONEY") &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL")));
           }

           // The table1 rule with MONEY added.
           if(tableName == "table13" || tableName == "table14" || tableName == "table15" || tableName == "graph3")
           {
               return Val("DATAFILE") &&
                   (Val("HHID") && Val("URBAN")) &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("MONEY");
           }

           // The table1 rule with ADJW2 required to be unset.
           if(tableName == "table16" || tableName == "table18")
           {
               return Val("DATAFILE") &&
                   (Val("HHID") && Val("URBAN")) &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   !Val("ADJW2");
           }

           // The table1 rule plus MONEY and TOTCONS. TOTCONS must hold even when the welfare pair
           // is met by WELAGG with NMONWA.
           if(tableName == "table19")
           {
               return Val("DATAFILE") &&
                   (Val("HHID") && Val("URBAN")) &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("MONEY") &&
                   Val("TOTCONS");
           }

           // The table1 rule plus MONEY, with ADJW2 unset.
           if(tableName == "graph1")
           {
               return Val("DATAFILE") &&
                   (Val("HHID") && Val("URBAN")) &&
                   ((Val("WELAGG") && Val("NMONWA")) || (Val("TOTCONS") && Val("MONWA"))) &&
                   ((Val("PLINE") && Val("ABS")) || (Val("NUM_RPLINE") && Val("REL"))) &&
                   Val("LBFT.SOME_LIST") &&
                   (Val("INDLVL") || Val("HHSZ")) &&
                   Val("MONEY") &&
                   !Val("ADJW2");
           }

		   // Odd-numbered P tables pair a characteristic with INDLVL and even-numbered ones with
		   // HEAD. P1 and P2 accept GENDER or AGE, P3 and P4 use EDUCAT, P5 and P6 STATUS, P7 and
		   // P8 CUSTOMIND.
		   if(tableName == "tab_P1")
           {
               return Val("DATAFILE") &&
					(Val("INDLVL") && (Val("GENDER") || Val("AGE")));
           }

		   if(tableName == "tab_P2")
           {
               return Val("DATAFILE") &&
						((Val("GENDER") || Val("AGE")) && Val("HEAD"));
           }

		   if(tableName == "tab_P3")
           {
               return Val("DATAFILE") &&
						(Val("INDLVL") && Val("EDUCAT"));
           }

		   if(tableName == "tab_P4")
           {
               return Val("DATAFILE") &&
						(Val("EDUCAT") && Val("HEAD"));
           }

		   if(tableName == "tab_P5")
           {
               return Val("DATAFILE") &&
						(Val("INDLVL") && Val("STATUS"));
           }

		   if(tableName == "tab_P6")
           {
               return Val("DATAFILE") &&
						(Val("STATUS") && Val("HEAD"));
           }

		   if(tableName == "tab_P7")
           {
               return Val("DATAFILE") &&
						(Val("INDLVL") && Val("CUSTOMIND"));
           }

		   if(tableName == "tab_P8")
           {
               return Val("DATAFILE") &&
						(Val("CUSTOMIND") && Val("HEAD"));
           }

		   // Needs only CUSTOMHH, with no INDLVL or HEAD pairing.
		   if(tableName == "tab_P9")
           {
               return Val("DATAFILE") &&
						(Val("CUSTOMHH"));
           }

		   // F1 to F3 each pair one statistic flag with the CUSTOUT variable.
		   if(tableName == "F1")
           {
               return Val("DATAFILE") &&
						(Val("CUSTMEAN") && Val("CUSTOUT"));
           }

		   if(tableName == "F2")
           {
               return Val("DATAFILE") &&
						(Val("CUSTMEDIAN") && Val("CUSTOUT"));
           }

		   if(tableName == "F3")
           {
               return Val("DATAFILE") &&
						(Val("CUSTTOTAL") && Val("CUSTOUT"));
           }

		   // The ratio needs a second output variable, CUSTOUT2, as well as CUSTOUT.
		   if(tableName == "F4")
           {
               return Val("DATAFILE") &&
						(Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2"));
           }

		   // Row proportions need a column variable and column proportions a row variable; neither
		   // uses CUSTOUT.
		   if(tableName == "F5")
           {
               return Val("DATAFILE") &&
						(Val("CUSTROWPROP") && Val("CUSTCOL"));
           }

		   if(tableName == "F6")
           {
               return Val("DATAFILE") &&
						(Val("CUSTCOLPROP") && Val("CUSTROW"));
           }

		   // Row and column distributions need the opposite-axis variable plus CUSTOUT.
		   if(tableName == "F7")
           {
               return Val("DATAFILE") &&
						(Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT"));
           }

		   if(tableName == "F8")
           {
               return Val("DATAFILE") &&
						(Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT"));
           }

		   // Reuses the WA rule, so DATAFILE is checked again inside it. PLINE alone is enough
		   // here; ABS and the relative line are not considered.
		   if(tableName == "F9")
           {
               return Val("DATAFILE") &&
						(Val("CUSTP0") && IsTableFeasible("WA") && Val("PLINE"));
           }

		   if(tableName == "F10")
           {
               return Val("DATAFILE") &&
						(Val("CUSTP1") && IsTableFeasible("WA") && Val("PLINE"));
           }

		   if(tableName == "F11")
           {
               return Val("DATAFILE") &&
						(Val("CUSTP2") && IsTableFeasible("WA") && Val("PLINE"));
           }

		   if(tableName == "F12")
           {
               return Val("DATAFILE") &&
						(Val("CUSTGINI") && Val("CUSTOUT"));
           }

		   if(tableName == "F13")
           {
               return Val("DATAFILE") &&
						(Val("CUSTTHEIL") && Val("CUSTOUT"));
           }

		   // Like F4, the concentration flag needs both CUSTOUT and CUSTOUT2.
		   if(tableName == "F14")
           {
               return Val("DATAFILE") &&
						(Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2"));
           }

		   // Counts need WEIGHTS rather than an output variable.
		   if(tableName == "F15")
           {
               return Val("DATAFILE") &&
						(Val("CUSTCOUNTW") && Val("WEIGHTS"));
           }

		   // CUSTOMT must hold. If ISSTATA does not, that is enough; otherwise at least one F rule
		   // must pass. The chain of ors stops at the first feasible rule, so with F2 feasible, F3
		   // to F15 are not evaluated.
		   if(tableName == "custom_table")
           {
               return Val("DATAFILE") &&
						(Val("CUSTOMT") && (!(Val("ISSTATA"))
											|| IsTableFeasible("F1") || IsTableFeasible("F2")
											|| IsTableFeasible("F3") || IsTableFeasible("F4")
											|| IsTableFeasible("F5") || IsTableFeasible("F6")
											|| IsTableFeasible("F7") || IsTableFeasible("F8")
											|| IsTableFeasible("F9") || IsTableFeasible("F10")
											|| IsTableFeasible("F11") || IsTableFeasible("F12")
											|| IsTableFeasible("F13") || IsTableFeasible("F14")
											|| IsTableFeasible("F15")));
           }

           // Every name not handled above gets the base class decision.
           return base.IsTableFeasible(tableName);
        }
    }
}
