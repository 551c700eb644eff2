/*
 * Decides, for each table or chart name, whether it can be produced by combining checks on named
 * inputs through the inherited Val method. Each case joins the checks with && and ||, and the
 * DATAFILE check comes first in every case. Shared prerequisites are reused through recursive
 * calls. "REQ" and "REQPLINE" act as composite requirements that many tables build on.
 * "custom_table" accepts the result of any one of the "F1" to "F15" checks. Names that no case
 * matches are handed unchanged to the base class.
 */
namespace VelnoTro.Modules.Poverty
{
    /// <summary>
    /// Only IsTableFeasible is overridden. The switch here handles the poverty tables, and the base
    /// TablesValidator answers every other name.
    /// </summary>
    public class PovertyValidator : ValidationBuilder.TablesValidator
    {
        // Table specific validation
        public override bool IsTableFeasible(string tableName)
        {
            // Basic poverty
            bool yes = false;
            // Matching is exact and case-sensitive, so "Table21" would fall to the default branch.
            // The recursion only goes downward: REQPLINE calls REQ, and custom_table calls F1 to
            // F15, none of which call back. A new case that refers to a name which in turn refers
            // back to it would recurse without end.
            switch (tableName)
            {
                // The stats table needs nothing beyond the data file.
                case "stats":
                    yes = Val("DATAFILE")
                        && Val("DATAFILE");
                    break;
                case "REQ":
                    // This is the base requirement for most tables: a data file, either INDLVL or
                    // HHSZ, and WA. For example, INDLVL false, HHSZ true and WA true gives true.
                    yes = Val("DATAFILE")
                        && (Val("INDLVL") || Val("HHSZ"))
                        && Val("WA");
                    break;
                case "REQPLINE":
                    // This is REQ plus PLINE. Because && short-circuits, a missing DATAFILE
                    // returns false before the recursive REQ call is made.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ")
                        && Val("PLINE");
                    break;
                case "table21":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "table22":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN")
                        && Val("REGION");
                    break;
                // Unlike the neighbouring tables, this one builds on REQ, not REQPLINE, so it does
                // not require PLINE.
                case "table31":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ")
                        && Val("URBAN")
                        && Val("REGION");
                    break;
                case "table32":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("REGION");
                    break;
                case "table32a":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "table33":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "table34":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "table35":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN")
                        && Val("CHNGS");
                    break;
                case "table36":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("REGION")
                        && Val("CHNGS");
                    break;
                case "table36a":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN")
                        && Val("CHNGS");
                    break;
                // This case lists its inputs directly instead of calling REQPLINE. As a result
                // INDLVL itself is required, and HHSZ cannot take its place.
                case "table41":
                    yes = Val("DATAFILE")
                        && Val("INDLVL")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("STATUS");
                    break;
                // This follows the same pattern as table41, but uses AGE in place of STATUS.
                case "table415":
                    yes = Val("DATAFILE")
                        && Val("INDLVL")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("AGE");
                    break;
                case "table416":
                    // Tables about household heads add HEAD and HHID on top of REQPLINE.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("AGE")
                        && Val("HEAD")
                        && Val("HHID");
                    break;
                case "table42":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("STATUS")
                        && Val("HEAD")
                        && Val("HHID");
                    break;
                // This follows the table41 pattern with EDUCAT; INDLVL, PLINE and WA are all
                // required directly.
                case "table43":
                    yes = Val("DATAFILE")
                        && Val("INDLVL")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("EDUCAT");
                    break;
                case "table44":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("EDUCAT")
                        && Val("HEAD")
                        && Val("HHID");
                    break;
                case "table45":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("GENDER")
                        && Val("HEAD")
                        && Val("HHID");
                    break;
                case "table47":
                    // Because && binds tighter than ||, the group reads as (INDLVL and AGE and
                    // HHID) or NCHILD06. With REQPLINE met and only NCHILD06 true, the result is
                    // true.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && (Val("INDLVL")
                           && Val("AGE")
                           && Val("HHID")
                           || Val("NCHILD06"));
                    break;
                case "table411":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("SLAND");
                    break;
                case "table412":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN")
                        && Val("HHID");
                    break;
                case "table413":
                    // The grouped part is true if any one of these holds: SLAND; both INDLVL and
                    // AGE; NCHILD06; or (HEAD or not INDLVL) together with one of GENDER, STATUS
                    // or EDUCAT. For example, with INDLVL false and EDUCAT true, the last
                    // alternative passes without HEAD. With INDLVL true, that alternative also
                    // needs HEAD.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN")
                        && Val("HHID")
                        && (   Val("SLAND")
                            || Val("INDLVL")
                               && Val("AGE")
                            || Val("NCHILD06")
                            || (Val("HEAD") || !Val("INDLVL"))
                               && (Val("GENDER")
                                || Val("STATUS")
                                || Val("EDUCAT")));
                    break;
                case "table414":
                    // This has the same requirements as table412.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN")
                        && Val("HHID");
                    break;
                case "table51":
                    // REQPLINE alone is enough here.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE");
                    break;
                case "table52":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "table53":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "table61":
                    // This case skips REQ, so WA is not needed. It still requires INDLVL or HHSZ,
                    // and adds REGION and INCOME.
                    yes = Val("DATAFILE")
                        && (Val("INDLVL") || Val("HHSZ"))
                        && Val("REGION")
                        && Val("INCOME");
                    break;
                case "table63":
                    // This has table61's requirements plus PLINE.
                    yes = Val("DATAFILE")
                        && (Val("INDLVL") || Val("HHSZ"))
                        && Val("REGION")
                        && Val("INCOME")
                        && Val("PLINE");
                    break;
                case "table7":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("URBAN");
                    break;
                case "g1":
                    // This is REQ together with CHNGS and HHID.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ")
                        && Val("CHNGS")
                        && Val("HHID");
                    break;
                case "g2pi":
                    // g2pi, g2pd, g2ps, g3 and lorenz all need only REQ.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ");
                    break;
                case "g2pd":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ");
                    break;
                case "g2ps":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ");
                    break;
                case "g3":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ");
                    break;
                case "lorenz":
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQ");
                    break;
                case "pyramid":
                    // PLINE and WA are checked directly, and INDLVL itself is required, so
                    // household-size-only data (HHSZ) does not qualify.
                    yes = Val("DATAFILE")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("AGE")
                        && Val("GENDER")
                        && Val("INDLVL");
                    break;
                case "thhc1":
                    // This is REQPLINE plus CUSTOMHH.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("CUSTOMHH");
                    break;
                case "tindc1":
                    // This does not call REQPLINE. It checks PLINE and WA directly, together with
                    // INDLVL and CUSTOMIND.
                    yes = Val("DATAFILE")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("CUSTOMIND")
                        && Val("INDLVL");
                    break;
                case "thhhc1":
                    // This is REQPLINE plus CUSTOMIND and HEAD.
                    yes = Val("DATAFILE")
                        && IsTableFeasible("REQPLINE")
                        && Val("CUSTOMIND")
                        && Val("HEAD");
                    break;
                case "F1": //Mean
                    // Each of F1 to F15 requires DATAFILE and its own selection input. F1 to F3,
                    // F12 and F13 then need CUSTOUT.
                    yes = Val("DATAFILE")
                        && Val("CUSTMEAN")
                        && Val("CUSTOUT");
                    break;
                case "F2": //Median
                    yes = Val("DATAFILE")
                        && Val("CUSTMEDIAN")
                        && Val("CUSTOUT");
                    break;
                case "F3": //Total
                    yes = Val("DATAFILE")
                        && Val("CUSTTOTAL")
                        && Val("CUSTOUT");
                    break;
                case "F4": //Ratio
                    // The ratio needs a second output input, CUSTOUT2, in addition to CUSTOUT.
                    yes = Val("DATAFILE")
                        && Val("CUSTRATIO")
                        && Val("CUSTOUT") 
                        && Val("CUSTOUT2");
                    break;
                case "F5": //Row proportions
                    // Row proportions depend on CUSTCOL rather than on an output input.
                    yes = Val("DATAFILE")
                        && Val("CUSTROWPROP")
                        && Val("CUSTCOL");
                    break;
                case "F6": //Col proportions
                    // Column proportions depend on CUSTROW rather than on an output input.
                    yes = Val("DATAFILE")
                        && Val("CUSTCOLPROP")
                        && Val("CUSTROW");
                    break;
                case "F7": //Row distribution
                    // Row distributions need both CUSTCOL and CUSTOUT.
                    yes = Val("DATAFILE")
                        && Val("CUSTROWDIST")
                        && Val("CUSTCOL")
                        && Val("CUSTOUT");
                    break;
                case "F8": //Col distribution
                    // Column distributions need both CUSTROW and CUSTOUT.
                    yes = Val("DATAFILE")
                        && Val("CUSTCOLDIST")
                        && Val("CUSTROW")
                        && Val("CUSTOUT");
                    break;
                case "F9": //Population share below poverty line P0
                    // F9 to F11 need WA and PLINE rather than an output input.
                    yes = Val("DATAFILE")
                        && Val("CUSTP0")
                        && Val("WA")
                        && Val("PLINE");
                    break;
                case "F10": //Poverty gap index P1
                    yes = Val("DATAFILE")
                        && Val("CUSTP1")
                        && Val("WA")
                        && Val("PLINE");
                    break;
                case "F11": //Squared poverty index - P2
                    yes = Val("DATAFILE")
                        && Val("CUSTP2")
                        && Val("WA")
                        && Val("PLINE");
                    break;
                case "F12": //Gini coefficient
                    yes = Val("DATAFILE")
                        && Val("CUSTGINI")
                        && Val("CUSTOUT");
                    break;
                case "F13": //Theil index
                    yes = Val("DATAFILE")
                        && Val("CUSTTHEIL")
                        && Val("CUSTOUT");
                    break;
                case "F14":
                    // Like F4, this needs both CUSTOUT and CUSTOUT2.
                    yes = Val("DATAFILE")
                        && Val("CUSTCONCENTR")
                        && Val("CUSTOUT")
                        && Val("CUSTOUT2");
                    break;
                case "F15":
                    // This needs WEIGHTS rather than an output input.
                    yes = Val("DATAFILE")
                        && Val("CUSTCOUNTW")
                        && Val("WEIGHTS");
                    break;
                case "custom_table":
                    // When ISSTATA is false, the || short-circuits, so only DATAFILE and CUSTOMT
                    // matter. When ISSTATA is true, at least one of F1 to F15 must be feasible.
                    // They are tried in order, and checking stops at the first true result.
                    yes = Val("DATAFILE")
                       && Val("CUSTOMT")
                       && (!Val("ISSTATA")
                                || IsTableFeasible("F1")
                                || IsTableFeasible("F2")
                                || IsTableFeasible("F3")
                                || IsTableFeasible("F4")
                                || IsTableFeasible("F5")
                                || IsTableFeasible("F6")
                                || IsTableFeasible("F7")
                                || IsTableFeasible("F8")
                                || IsTableFeasible("F9")
                                || IsTableFeasible("F10")
                                || IsTableFeasible("F11")
                                || IsTableFeasible("F12")
                                || IsTableFeasible("F13")
                                || IsTableFeasible("F14")
                                || IsTableFeasible("F15"));
                    break;
                default:
                    // This returns at once with the base result, without going through the local
                    // variable.
                    return base.IsTableFeasible(tableName);
            }

            // Every matching case assigns this variable, so its initial false is only a starting
            // value and is never returned unchanged.
            return yes;
        }
    }
}
