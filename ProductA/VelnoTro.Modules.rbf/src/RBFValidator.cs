/*
 * Decides, for each named table, whether it can be built, by combining boolean Val checks on named
 * inputs with recursive IsTableFeasible calls on prerequisite tables. The tables form a dependency
 * graph with no cycles, so the recursion always ends. For example, the GRQN tables depend on
 * INDVARS, which depends on SERIESOK, which in turn may depend on FACTYPEOK and FACGROUPING. Every
 * branch shown first requires Val("DATAFILE"), and && short-circuits, so no prerequisite is
 * evaluated when that fails. Any table name not matched here is passed to the base class.
 */
namespace VelnoTro.Modules.RBF
{
    public class RBFValidator : ValidationBuilder.TablesValidator
    {
        // MODULE INPUTS

        public override bool IsTableFeasible(string tableName)
        {
            // Facility type is usable when either the combined facility-type input or FACTYPE is
            // present.
            if (tableName == "FACTYPEOK")
            {
                return Val("DATAFILE") && (Val("FACILITYTYPE.FCMBN") || Val("FACTYPE"));
            }

            if (tableName == "FACGROUPING")
            {
                // At least one grouping option must hold, and each option other than GROUPAGG.CMBN
                // also needs its own variable: GROUPAGG.REGN with no REGION adds nothing.
                return Val("DATAFILE") && (Val("GROUPAGG.CMBN")
                                       || (Val("GROUPAGG.REGN") && Val("REGION"))
                                       || (Val("GROUPAGG.DIST") && Val("DISTRICT"))
                                       || (Val("GROUPAGG.IEGR") && Val("IEGROUP"))
                                       || (Val("GROUPAGG.PUBL") && Val("FACPUB"))
                                       || (Val("GROUPAGG.URBN") && Val("FACURB")));
            }

            if (tableName == "SERIESOK")
            {
                // SERIES alone is enough; otherwise both facility type and grouping must be
                // feasible. Example: FACID true, SERIES false, FACTYPE true, GROUPAGG.DIST and
                // DISTRICT true gives true.
                return Val("DATAFILE") && Val("FACID") && (Val("SERIES") ||
                        (IsTableFeasible("FACTYPEOK") && IsTableFeasible("FACGROUPING")));
            }

            if (tableName == "QNCONSISTENT")
            {
                return Val("DATAFILE") && (Val("QNDATAFREQ.NMON") || Val("QNTIMEFREQ.NQUARTL"));
            }

            if (tableName == "INDVARS")
            {
                // Because of short-circuiting, the recursive SERIESOK check runs only after INDIC
                // and INTERFACE/INDICOK pass, and QNCONSISTENT runs last.
                return Val("DATAFILE") && Val("INDIC") && (Val("INTERFACE") || Val("INDICOK")) && IsTableFeasible("SERIESOK")
                    && Val("NDCTRS.SOME_LIST") && Val("IFACID") && Val("DATAYEAR") && Val("DATAMONTH")
                    && IsTableFeasible("QNCONSISTENT");
            }

            if (tableName == "GRQNA")
            {
                // GRQNA, GRQNC, GRQND and GRQNE share exactly this condition, so they are always
                // feasible together.
                return Val("DATAFILE") && IsTableFeasible("INDVARS");
            }
            if (tableName == "GRQNC")
            {
                return Val("DATAFILE") && IsTableFeasible("INDVARS");
            }
            if (tableName == "GRQND")
            {
                return Val("DATAFILE") && IsTableFeasible("INDVARS");
            }
            if (tableName == "GRQNE")
            {
                return Val("DATAFILE") && IsTableFeasible("INDVARS");
            }

            if (tableName == "GRQNF")
            {
                // GRQNF and GRQNG also need COVEROK or INTERFACE on top of INDVARS.
                return Val("DATAFILE") && IsTableFeasible("INDVARS")
                    && (Val("COVEROK") || Val("INTERFACE"));
            }
            if (tableName == "GRQNG")
            {
                return Val("DATAFILE") && IsTableFeasible("INDVARS")
                  && (Val("COVEROK") || Val("INTERFACE"));
            }

            // QUALITY 

            if (tableName == "QLCONSISTENT")
            {
                // Unlike QNCONSISTENT, which does not check INDIC, this check also requires the
                // QUALI input itself.
                return Val("DATAFILE") && Val("QUALI") && (Val("QLDATAFREQ.MON") || Val("QLTIMEFREQ.QQUARTL"));
            }

            if (tableName == "QUALIVARS")
            {
                // Quality variables reuse the same SERIESOK prerequisite as the indicator tables,
                // so a missing facility series blocks both groups.
                return Val("DATAFILE") && IsTableFeasible("SERIESOK") && Val("QFACID") && Val("QDATAYEAR")
                    && Val("QDATAQTR") && IsTableFeasible("QLCONSISTENT");
            }

            if (tableName == "QSCORES")
            {
                // Any one of the three score inputs is enough here.
                return Val("DATAFILE") && (Val("SCORE_TECH") || Val("SCORE_SUBJ")
                    || Val("SCORE_QTOTAL"));
            }

            if (tableName == "GRQLA")
            {
                // GRQLA, GRQLC, GRQLD and GRQLE share this condition and need both the quality
                // variables and at least one score.
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && IsTableFeasible("QSCORES");
            }
            if (tableName == "GRQLC")
            {
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && IsTableFeasible("QSCORES");
            }
            if (tableName == "GRQLD")
            {
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && IsTableFeasible("QSCORES");
            }
            if (tableName == "GRQLE")
            {
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && IsTableFeasible("QSCORES");
            }

            if (tableName == "GRQLFA")
            {
                // GRQLFA, GRQLFB and GRQLFC skip QSCORES and instead each require its own specific
                // score input.
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && Val("SCORE_TECH");
            }
            if (tableName == "GRQLFB")
            {
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && Val("SCORE_SUBJ");
            }
            if (tableName == "GRQLFC")
            {
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && Val("SCORE_QTOTAL");
            }

            if (tableName == "GRQLGA")
            {
                // GRQLGA and GRQLGB need the list input matching their score type rather than the
                // score itself.
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && Val("TECH.SOME_LIST");
            }
            if (tableName == "GRQLGB")
            {
                return Val("DATAFILE") && IsTableFeasible("QUALIVARS") && Val("SUBJ.SOME_LIST");
            }

            // PAYMENTS
            if (tableName == "PAYCONSISTENT")
            {
                // Either frequency input satisfies payment consistency, just as with the indicator
                // and quality consistency checks.
                return Val("DATAFILE") && (Val("PAYDATAFREQ.PMON") || Val("TIMEFREQ.QUARTL"));
            }

            if (tableName == "PAY_VARS")
            {
                return Val("DATAFILE") && Val("PAYMNT") && Val("PFACID") && Val("PDATAYEAR") && Val("PDATAPER") &&
                        IsTableFeasible("PAYCONSISTENT");
            }

            if (tableName == "PAY_BASE")
            {
                // PAY_BASE needs both the NDCTRS.SOME_LIST and NDCTRS.EPAY inputs as well as the
                // series and payment variables.
                return Val("DATAFILE") && IsTableFeasible("SERIESOK") && IsTableFeasible("PAY_VARS") && Val("NDCTRS.SOME_LIST")
                    && Val("NDCTRS.EPAY");
            }

            if (tableName == "PAY_AGGR")
            {
                 // Any single payment category (total, quantity, quality or equity) makes
                 // aggregation feasible.
                 return Val("DATAFILE") && IsTableFeasible("SERIESOK") && IsTableFeasible("PAY_VARS")
                  && (Val("PAYTOTAL") || Val("PAYQUANT") || Val("PAYQUALITY") || Val("PAYEQUITY"));
            }

            if (tableName == "CATCHOK")
            {
                // CATCHOK depends only on direct inputs, with no recursive prerequisite.
                return Val("DATAFILE") && Val("CATCH") && Val("CFACID") && Val("CDATAYEAR") && Val("CCATCHPOP");
            }

            if (tableName == "GRPAYA")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_BASE");
            }
            if (tableName == "GRPAYS")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_BASE") && Val("PAYQUANT");
            }
            if (tableName == "GRPAYF")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_BASE") && IsTableFeasible("PAY_VARS");
            }
            if (tableName == "GRPAYDA1")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_AGGR");
            }
            if (tableName == "GRPAYDA2")
            {
                // Requires PAYTOTAL plus at least one other category, so PAYTOTAL alone gives
                // false here even when PAY_AGGR is true.
                return Val("DATAFILE") && IsTableFeasible("PAY_AGGR") && Val("PAYTOTAL") && (Val("PAYQUANT") || Val("PAYQUALITY") || Val("PAYEQUITY"));
            }
            if (tableName == "GRPAYDA3")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_BASE");
            }
            if (tableName == "GRPAYDA4")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_BASE") && Val("PAYQUANT");
            }

            if (tableName == "GRPAYDA5")
            {
                // GRPAYDA5 goes through PAY_VARS and CATCHOK rather than PAY_BASE, so it does not
                // need SERIESOK.
                return Val("DATAFILE") && IsTableFeasible("PAY_VARS") && Val("PAYTOTAL") && IsTableFeasible("CATCHOK");
            }
            if (tableName == "GRPAYDF")
            {
                return Val("DATAFILE") && IsTableFeasible("PAY_BASE") && Val("PAYQUANT");
            }

            // Table names not listed above are decided by the base validator.
            return base.IsTableFeasible(tableName);
        }
    }
}
