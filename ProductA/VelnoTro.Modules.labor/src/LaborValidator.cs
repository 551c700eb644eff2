/*
 * Decides whether each named output table, graph or custom formula can be produced, by combining
 * boolean checks from the inherited Val method with short-circuit logic. Every name handled here
 * needs Val("DATAFILE") to pass, followed by its own set of further checks. Two internal names,
 * "REQ" and "POOR", act as shared requirement groups. Most report cases reach these groups by
 * calling IsTableFeasible on themselves, and "custom_table" reaches the formula cases "F1" to
 * "F15" the same way. Names that no case matches fall through to the base TablesValidator.
 */
namespace VelnoTro.Modules.Labor
{
    /// <summary>
    /// Extends ValidationBuilder.TablesValidator and overrides only the feasibility decision; Val
    /// and the fallback answer both come from that base.
    /// </summary>
    public class LaborValidator : ValidationBuilder.TablesValidator
        {
       /// <summary>
       /// Returns true when every check required for tableName passes. Matching is exact and
       /// case-sensitive, so "Stats" or "TABLE11" miss every case and go to the base
       /// implementation. Recursive calls only target cases below that themselves call no further
       /// feasibility checks, so nesting is at most one level deep and evaluation always ends.
       /// </summary>
       public override bool IsTableFeasible(string tableName)
        {
            // Each case leads with Val("DATAFILE"), so through && short-circuiting a false result
            // there skips every later Val call and nested feasibility check for that case.
            switch (tableName)
            {
                // The stats table needs nothing beyond the DATAFILE check.
                case "stats":
                    return Val("DATAFILE") && Val("DATAFILE");
                // The shared core group: AGE, EMPLOYED and UNEMPLOYED must all pass. Most report
                // and graph cases below include it through IsTableFeasible("REQ").
                case "REQ":
                    return Val("DATAFILE") && (Val("AGE") && Val("EMPLOYED") && Val("UNEMPLOYED"));
                // DEFPOOR selects one of two routes. When DEFPOOR fails, WA and PLINE must both
                // pass; when it passes, POORSTATUS must pass instead. For example, with DEFPOOR
                // true, POORSTATUS true and WA false, the left branch is false (both WA and
                // !DEFPOOR fail) and the right branch is true, so POOR is feasible.
                case "POOR":
                    return Val("DATAFILE") && ((Val("WA") && Val("PLINE") && !Val("DEFPOOR")) || (Val("DEFPOOR") && Val("POORSTATUS")));
                // From here through gempl_prmd, every case nests IsTableFeasible("REQ"), so a
                // failure of AGE, EMPLOYED or UNEMPLOYED makes all of them infeasible; the added
                // Val calls are each output's further checks.
                case "table11":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                case "table12a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                case "table12b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                case "table13":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("WORKCAT") && Val("AGRI"));
                case "table14":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS"));
                case "table15a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("SECTOR"));
                case "table15b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EDUCAT") && Val("AGRI"));
                case "table16a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("EDUCAT") && Val("AGRI"));
                case "table16b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("EDUCAT") && Val("AGRI"));
                case "table17":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("SECTOR"));
                // In the table21 through table26 pairs, each "b" case repeats its "a" condition
                // and adds HEAD and HHID. table24 repeats the conditions of table21, table25 those
                // of table23, and table26 those of table22.
                case "table21a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR"));
                case "table21b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR") && Val("HEAD") && Val("HHID"));
                case "table22a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR") && Val("WORKCAT"));
                case "table22b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR") && Val("WORKCAT") && Val("HEAD") && Val("HHID"));
                case "table23a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("SECTOR") && IsTableFeasible("POOR"));
                case "table23b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("SECTOR") && IsTableFeasible("POOR") && Val("HEAD") && Val("HHID"));
                case "table24a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR"));
                case "table24b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR") && Val("HEAD") && Val("HHID"));
                case "table25a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("SECTOR") && IsTableFeasible("POOR"));
                case "table25b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("SECTOR") && IsTableFeasible("POOR") && Val("HEAD") && Val("HHID"));
                case "table26a":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR") && Val("WORKCAT"));
                case "table26b":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("URBAN") && IsTableFeasible("POOR") && Val("WORKCAT") && Val("HEAD") && Val("HHID"));
                case "tablea1":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                // Differs from tablea1 only by also needing UNEMPMONTS.
                case "tablea1_lt":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("UNEMPMONTS"));
                case "tablea2":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                case "tablea3":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                case "tablea4":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS"));
                case "tablea5":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("PLINE"));
                // tablea5 needs EARNINGS and PLINE. tablea6 and tablea7 add HOURS to that pair,
                // while tablea9 and tablea10 add WA instead.
                case "tablea6":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("PLINE") && Val("HOURS"));
                case "tablea7":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("PLINE") && Val("HOURS"));
                case "tablea8":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("DISCOURAGED"));
                case "tablea9":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("PLINE") && Val("WA"));
                case "tablea10":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("EARNINGS") && Val("PLINE") && Val("WA"));
                case "gstat_pie":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                case "gemp_workcat":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("WORKCAT"));
                case "geduc_sector":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("EDUCAT") && Val("SECTOR"));
                // Uses WA directly rather than through POOR, so it can pass even when the POOR
                // group fails.
                case "ginequality":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("WA") && Val("EDUCAT") && Val("AGRI"));
                case "gpov_status":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR"));
                // Each "_ur" graph variant adds URBAN to the condition of the same name without
                // the suffix.
                case "gpov_status_ur":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("URBAN"));
                case "gpov_hhstatus":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("HEAD") && Val("HHID"));
                case "gpov_hhstatus_ur":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("HEAD") && Val("HHID") && Val("URBAN"));
                case "gpov_workcat":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("WORKCAT"));
                case "gpov_workcat_ur":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("WORKCAT") && Val("URBAN"));
                case "gpoor_status":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR"));
                case "gpoor_sector":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && IsTableFeasible("POOR") && Val("SECTOR"));
                // Unlike the neighbouring gpov and gpoor cases, this one does not require POOR; it
                // needs HOURS, EARNINGS, WORKCAT and EDUCAT on top of REQ.
                case "gearn_workcat":
                    return Val("DATAFILE") && (IsTableFeasible("REQ") && Val("HOURS") && Val("EARNINGS") && Val("WORKCAT") && Val("EDUCAT"));
                case "gempl_prmd":
                    return Val("DATAFILE") && (IsTableFeasible("REQ"));
                // F1 to F15 do not go through REQ or POOR. Each needs one check specific to that
                // formula, plus shared checks such as CUSTOUT, CUSTROW, CUSTCOL, WEIGHTS or the WA
                // and PLINE pair.
                case "F1":
                    return Val("DATAFILE") && (Val("CUSTMEAN") && Val("CUSTOUT"));
                case "F2":
                    return Val("DATAFILE") && (Val("CUSTMEDIAN") && Val("CUSTOUT"));
                case "F3":
                    return Val("DATAFILE") && (Val("CUSTTOTAL") && Val("CUSTOUT"));
                case "F4":
                    return Val("DATAFILE") && (Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2"));
                case "F5":
                    return Val("DATAFILE") && (Val("CUSTROWPROP") && Val("CUSTCOL"));
                case "F6":
                    return Val("DATAFILE") && (Val("CUSTCOLPROP") && Val("CUSTROW"));
                case "F7":
                    return Val("DATAFILE") && (Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT"));
                case "F8":
                    return Val("DATAFILE") && (Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT"));
                // F9, F10 and F11 require WA and PLINE, the same pair as the left route of POOR.
                // They do not call POOR, so the DEFPOOR route cannot satisfy them.
                case "F9":
                    return Val("DATAFILE") && (Val("CUSTP0") && Val("WA") && Val("PLINE"));
                case "F10":
                    return Val("DATAFILE") && (Val("CUSTP1") && Val("WA") && Val("PLINE"));
                case "F11":
                    return Val("DATAFILE") && (Val("CUSTP2") && Val("WA") && Val("PLINE"));
                case "F12":
                    return Val("DATAFILE") && (Val("CUSTGINI") && Val("CUSTOUT"));
                case "F13":
                    return Val("DATAFILE") && (Val("CUSTTHEIL") && Val("CUSTOUT"));
                case "F14":
                    return Val("DATAFILE") && (Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2"));
                case "F15":
                    return Val("DATAFILE") && (Val("CUSTCOUNTW") && Val("WEIGHTS"));
                // Requires CUSTOMT, then passes outright when ISSTATA fails. When ISSTATA passes,
                // at least one of F1 to F15 must be feasible, and the || chain stops at the first
                // one that is. For example, with CUSTOMT and ISSTATA passing, F1 failing and F2
                // passing, evaluation stops after F2 and returns true.
                case "custom_table":
                    return Val("DATAFILE") && (Val("CUSTOMT") && (!Val("ISSTATA") || IsTableFeasible("F1") || IsTableFeasible("F2") || IsTableFeasible("F3") || IsTableFeasible("F4") || IsTableFeasible("F5") || IsTableFeasible("F6") || IsTableFeasible("F7") || IsTableFeasible("F8") || IsTableFeasible("F9") || IsTableFeasible("F10") || IsTableFeasible("F11") || IsTableFeasible("F12") || IsTableFeasible("F13") || IsTableFeasible("F14") || IsTableFeasible("F15")));
            }
            // Any name without a case here, including a differently cased or misspelled one, gets
            // the base class's answer.
            return base.IsTableFeasible(tableName);
        }
    }
}
