/*
 * Decides whether a named output table can be produced, by combining boolean Val checks on string
 * keys. Many tables depend on one of two shared prerequisite sets, "REQ" and "REQPLINE", which the
 * method reaches by calling itself. "custom_table" is feasible through any one of the "F1" to
 * "F15" entries. Names are tested one after another; the first match returns its result and stops
 * further tests. Names that match nothing fall through to the base class. The shown code keeps no
 * state, so calls can happen in any order.
 */
using System;

using SpreadsheetGear;

using VelnoTro.Lib;
using ValidationBuilder;

namespace VelnoTro.Modules.PovIneq {
    /// <summary>
    /// Extends TablesValidator only by overriding IsTableFeasible, so every other validation
    /// behavior comes from the base class.
    /// </summary>
    public class PovIneqValidator : TablesValidator {
        #region IModuleValidator Members

        /// <summary>
        /// Names are compared with string ==, which is exact and case-sensitive, so "Stats" or
        /// "req" fall through to the base call; a null name also matches no branch. The self-calls
        /// are virtual, so a subclass override would also decide the prerequisite checks. Recursion
        /// always ends: "REQ" and "F1" to "F15" call only Val, "REQPLINE" goes one level to "REQ",
        /// and "custom_table" goes one level to the F entries.
        /// </summary>
        public override bool IsTableFeasible(String tableName) {
            if (tableName == "stats") {
                return Val("DATAFILE") && Val("DATAFILE");
            }
            if (tableName == "REQ") {
                // Base prerequisite for most tables. INDLVL and HHSZ are alternatives: with
                // DATAFILE and WA true, INDLVL false and HHSZ true still gives true.
                return Val("DATAFILE") && (Val("INDLVL") || Val("HHSZ")) && Val("WA");
            }
            if (tableName == "REQPLINE") {
                // REQ already requires DATAFILE, so this equals REQ plus PLINE. Any table that
                // calls "REQPLINE" therefore needs DATAFILE, WA, PLINE and one of INDLVL or HHSZ.
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("PLINE");
            }
            if (tableName == "tmeanmed") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("URBAN");
            }
            if (tableName == "tdistr_ur") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN");
            }
            if (tableName == "tfgt_comp") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN");
            }
            if (tableName == "tquantiles") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("URBAN");
            }
            if (tableName == "tquint_dist") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("URBAN");
            }
            if (tableName == "table21") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN");
            }
            if (tableName == "table35") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN") && Val("CHNGS");
            }
            if (tableName == "tmeanmed_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("REGION");
            }
            if (tableName == "tpov_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("REGION");
            }
            if (tableName == "tpov2_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("REGION");
            }
            if (tableName == "tfgt_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("REGION");
            }
            if (tableName == "tquantiles_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("REGION");
            }
            if (tableName == "tquint_dist_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("REGION");
            }
            if (tableName == "table36") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("REGION") && Val("CHNGS");
            }
            if (tableName == "table41") {
                // table41, table43 and table415 skip REQ and name INDLVL directly. For them HHSZ
                // cannot stand in for INDLVL the way it can inside REQ.
                return Val("DATAFILE") && Val("INDLVL") && Val("PLINE") && Val("WA") && Val("STATUS");
            }
            if (tableName == "table43") {
                return Val("DATAFILE") && Val("INDLVL") && Val("PLINE") && Val("WA") && Val("EDUCAT");
            }
            if (tableName == "table47") {
                // && binds tighter than ||, so this reads (INDLVL && AGE && HHID) || NCHILD06.
                // NCHILD06 alone meets the second part even when AGE or HHID are false.
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && (Val("INDLVL") && Val("AGE") && Val("HHID") || Val("NCHILD06"));
            }
            if (tableName == "table411") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("SLAND");
            }
            if (tableName == "table412") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN") && Val("HHID");
            }
            if (tableName == "table413") {
                // URBAN and HHID are always required. Beyond that, SLAND alone is enough. Without
                // SLAND, all of these must hold: INDLVL and AGE are not both true, NCHILD06 is
                // false, HEAD is true or INDLVL is false, and one of GENDER, STATUS or EDUCAT is
                // true. Example: SLAND false, INDLVL true, AGE false, NCHILD06 false, HEAD true,
                // GENDER true gives true. Setting AGE true as well gives false.
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN") && Val("HHID") && 
                    (Val("SLAND") || 
                    (!Val("INDLVL") || !Val("AGE")) && !Val("NCHILD06") && (Val("HEAD") || !Val("INDLVL")) && 
                    (Val("GENDER") || Val("STATUS") || Val("EDUCAT")));
            }
            if (tableName == "table415") {
                return Val("DATAFILE") && Val("INDLVL") && Val("PLINE") && Val("WA") && Val("AGE");
            }
            if (tableName == "tmeanmed_hhh") {
                // Head-of-household tables need one of AGE, STATUS or EDUCAT, together with HEAD
                // and HHID. The same condition repeats for tquint_dist_hhh and, on top of
                // REQPLINE, for table416.
                return Val("DATAFILE") && IsTableFeasible("REQ") && (Val("AGE") || Val("STATUS") || Val("EDUCAT")) && Val("HEAD") && Val("HHID");
            }
            if (tableName == "tquint_dist_hhh") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && (Val("AGE") || Val("STATUS") || Val("EDUCAT")) && Val("HEAD") && Val("HHID");
            }
            if (tableName == "table416") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && (Val("AGE") || Val("STATUS") || Val("EDUCAT")) && Val("HEAD") && Val("HHID");
            }
            if (tableName == "table51") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE");
            }
            if (tableName == "table52") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN");
            }
            if (tableName == "table7") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN");
            }
            if (tableName == "table4a") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("REGION");
            }
            if (tableName == "ggicurve") {
                // Besides REQ, this needs both CHNGS and HHID. The other growth charts,
                // glorenz_growth and ggenmean_growth, need only CHNGS.
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("CHNGS") && Val("HHID");
            }
            if (tableName == "gpovinc") {
                // The graph tables from here down to gdensity mostly need REQ alone. The
                // exceptions add a key: CHNGS for the growth and Theil entries, INCFACT or INCOME
                // for the source decompositions, and INDLVL plus AGE on top of REQPLINE for
                // gpyramid.
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "gpovdef") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "gpovsev") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "glorenz") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "gstdgenmean") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "gquantiles") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "gglorenz") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "glorenz_growth") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("CHNGS");
            }
            if (tableName == "ggenmean") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "gpyramid") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("INDLVL") && Val("AGE");
            }
            if (tableName == "tgenmeans") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "ggenmean_growth") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("CHNGS");
            }
            if (tableName == "tginidec_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "tginidec_src") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("INCFACT");
            }
            if (tableName == "tgentropydec_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "tgentropydec_src") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("INCOME") && Val("INCFACT");
            }
            if (tableName == "ttheildec") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("CHNGS");
            }
            if (tableName == "tcensmean_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE");
            }
            if (tableName == "tpov_otr_els") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE");
            }
            if (tableName == "tpov_otr_sns") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE");
            }
            if (tableName == "gdensity") {
                return Val("DATAFILE") && IsTableFeasible("REQ");
            }
            if (tableName == "table36a") {
                return Val("DATAFILE") && IsTableFeasible("REQPLINE") && Val("URBAN") && Val("CHNGS");
            }
            if (tableName == "tpartmean_dec") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("URBAN");
            }
            if (tableName == "tpartmean_dec_geo") {
                return Val("DATAFILE") && IsTableFeasible("REQ") && Val("REGION");
            }
            if (tableName == "F1") {
                // F1 to F15 bypass REQ and check their own keys. CUSTOUT is the usual extra
                // requirement. F4 and F14 also need CUSTOUT2. F5 and F6 need CUSTCOL or CUSTROW
                // instead of CUSTOUT. F9 to F11 need WA and PLINE, but not INDLVL or HHSZ. F15
                // needs WEIGHTS.
                return Val("DATAFILE") && Val("CUSTMEAN") && Val("CUSTOUT");
            }
            if (tableName == "F2") {
                return Val("DATAFILE") && Val("CUSTMEDIAN") && Val("CUSTOUT");
            }
            if (tableName == "F3") {
                return Val("DATAFILE") && Val("CUSTTOTAL") && Val("CUSTOUT");
            }
            if (tableName == "F4") {
                return Val("DATAFILE") && Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2");
            }
            if (tableName == "F5") {
                return Val("DATAFILE") && Val("CUSTROWPROP") && Val("CUSTCOL");
            }
            if (tableName == "F6") {
                return Val("DATAFILE") && Val("CUSTCOLPROP") && Val("CUSTROW");
            }
            if (tableName == "F7") {
                return Val("DATAFILE") && Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT");
            }
            if (tableName == "F8") {
                return Val("DATAFILE") && Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT");
            }
            if (tableName == "F9") {
                return Val("DATAFILE") && Val("CUSTP0") && Val("WA") && Val("PLINE");
            }
            if (tableName == "F10") {
                return Val("DATAFILE") && Val("CUSTP1") && Val("WA") && Val("PLINE");
            }
            if (tableName == "F11") {
                return Val("DATAFILE") && Val("CUSTP2") && Val("WA") && Val("PLINE");
            }
            if (tableName == "F12") {
                return Val("DATAFILE") && Val("CUSTGINI") && Val("CUSTOUT");
            }
            if (tableName == "F13") {
                return Val("DATAFILE") && Val("CUSTTHEIL") && Val("CUSTOUT");
            }
            if (tableName == "F14") {
                return Val("DATAFILE") && Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2");
            }
            if (tableName == "F15") {
                return Val("DATAFILE") && Val("CUSTCOUNTW") && Val("WEIGHTS");
            }
            if (tableName == "custom_table") {
                // When Val("ISSTATA") is false, DATAFILE and CUSTOMT are enough and no F entry is
                // checked. When it is true, at least one F entry must be feasible. The || chain
                // stops at the first feasible entry, so if F2 passes, F3 to F15 are never
                // evaluated.
                return Val("DATAFILE") && Val("CUSTOMT") && (!Val("ISSTATA") || IsTableFeasible("F1")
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
            }
            // Any name not listed above, including null, gets whatever answer the base
            // TablesValidator gives.
            return base.IsTableFeasible(tableName);
        }

        #endregion
    }
}
