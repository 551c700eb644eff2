/*
 * Decides, for a requested table name, whether the livestock module can produce it. It combines
 * checks on named inputs, made through the inherited Val, with checks on other tables. Every
 * branch first requires Val("DATAFILE"), then either a list of Val checks or a call back into
 * IsTableFeasible for a base table: ACTVLS, CURRTLU, POOR, TPTA1 or TPT16. The derived tables TPT1
 * and TTT1 to TTT3 extend those base tables, and the numbered table_N_M outputs build on either.
 * Names not matched here are passed to the base class, so this override only adds to what
 * TablesValidator already accepts.
 */
namespace VelnoTro.Modules.Livestock
{
    /// <summary>
    /// Inherits Val and the default IsTableFeasible from TablesValidator and keeps no fields of its
    /// own, so nothing is cached here and each answer is recomputed from Val calls on every
    /// request.
    /// </summary>
    public class LivestockValidator : ValidationBuilder.TablesValidator
    {
        /// <summary>
        /// Matching uses string ==, which is ordinal and case-sensitive: "ACTVLS" matches, but
        /// "actvls" or a name with spaces falls through to the base call at the end, and so does a
        /// null name. Each name appears in one branch only, so the order of the if blocks does not
        /// change any result. Recursive calls only reach ACTVLS, CURRTLU, POOR, TPTA1, TPT16, TPT1
        /// and TTT1 to TTT3, and none of these calls a table_N_M name. The call chain is therefore
        /// at most three levels deep and cannot loop.
        /// </summary>
        public override bool IsTableFeasible(string tableName)
        {
            // ACTVLS is a base table that depends on no other table, only on DATAFILE and six
            // inputs, and most later branches reuse it. Because && short-circuits, a false
            // DATAFILE skips all six checks, and the first missing input stops the rest.
            if (tableName == "ACTVLS")
            {
                // Every operator inside the parentheses is &&, so the grouping does not change the
                // result; it only sets the table-specific checks apart from the DATAFILE gate.
                return Val("DATAFILE") &&
                    (
                        //table specific vars
                        Val("HHID") &&
                        Val("HHID_LVSTK") &&
                        Val("LVSTKID") &&
                        Val("LVSTKCURR") &&
                        Val("LVSTK") &&
                        Val("HH")
                    );
            }
            // CURRTLU is the base table with the longest list, nine checks counting DATAFILE. It
            // shares HHID, HHID_LVSTK, LVSTKCURR, LVSTK and HH with ACTVLS but does not call it,
            // so a table needing both, such as table_4_1, asks Val for those five inputs twice.
            if (tableName == "CURRTLU")
            {
                return Val("DATAFILE") &&
                    (
                        //table specific vars
                        Val("TLUCODE") &&
                        Val("TLUCOEFF") &&
                        Val("HHID_LVSTK") &&
                        Val("HHID") &&
                        Val("LVSTKCURR") &&
                        Val("LVSTK") &&
                        Val("HH") &&
                        Val("TLUREF")
                    );
            }
            // POOR needs only HHID, WA and PLINE, and table_6_1 is the only branch that calls it.
            if (tableName == "POOR")
            {
                return Val("DATAFILE") &&
                    (
                        //table specific vars
                        Val("HHID") &&
                        Val("WA") &&
                        Val("PLINE")
                    );
            }
            // TPTA1 and TPT16 below differ only in one input: TPTA1 requires PRODVALUE where TPT16
            // requires PRODVOLUME. TPTA1 is used by TPT1 and by the table_17 group.
            if (tableName == "TPTA1")
            {
                return Val("DATAFILE") &&
                    (
                        //table specific vars
                        Val("HHID") &&
                        Val("HHIDPROD") &&
                        Val("PRODCODE") &&
                        Val("PRODVALUE") &&
                        Val("PRODUCT")
                    );
            }
            // TPT1 adds LVSTKCURR to TPTA1. For example, if every TPTA1 input is present but
            // LVSTKCURR is not, TPTA1 is feasible, but TPT1 is not, and neither are table_1_1 to
            // table_1_4. DATAFILE is checked here and again inside the TPTA1 call.
            if (tableName == "TPT1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPTA1") &&
                        Val("LVSTKCURR")
                    );
            }
            // TTT1, TTT2 and TTT3 each extend ACTVLS with one input: WA, SLAND and LVSTKCURR
            // respectively. They are used only by groups 10 to 15, as the _1, _2 and _3 variants.
            if (tableName == "TTT1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("WA")
                    );
            }
            if (tableName == "TTT2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("SLAND")
                    );
            }
            // ACTVLS already requires LVSTKCURR, so the extra check here repeats one ACTVLS has
            // made. As long as Val answers the same way both times, TTT3 is feasible exactly when
            // ACTVLS is.
            if (tableName == "TTT3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKCURR")
                    );
            }
            // TPT16 is used only by the table_16 group.
            if (tableName == "TPT16")
            {
                return Val("DATAFILE") &&
                    (
                        //table specific vars
                        Val("HHID") &&
                        Val("HHIDPROD") &&
                        Val("PRODCODE") &&
                        Val("PRODVOLUME") &&
                        Val("PRODUCT")
                    );
            }

            // The four table_1 entries share one condition, so each is feasible exactly when TPT1
            // is. table_1_1 calls TPT1, which calls TPTA1, so it needs DATAFILE, HHID, HHIDPROD,
            // PRODCODE, PRODVALUE, PRODUCT and LVSTKCURR. Editing one of these entries changes
            // only that name.
            if (tableName == "table_1_1")
            {
                return Val("DATAFILE") &&
                    (IsTableFeasible("TPT1"));
            }
            if (tableName == "table_1_2")
            {
                return Val("DATAFILE") &&
                    (IsTableFeasible("TPT1"));
            }
            if (tableName == "table_1_3")
            {
                return Val("DATAFILE") &&
                    (IsTableFeasible("TPT1"));
            }
            if (tableName == "table_1_4")
            {
                return Val("DATAFILE") &&
                    (IsTableFeasible("TPT1"));
            }
            // HHID is checked here and again inside ACTVLS; the repeat does not change the result,
            // so WA is the only real addition. table_2_1 has the same condition as table_3_2, and
            // table_2_2 the same as table_3_1, so editing one does not update its twin.
            if (tableName == "table_2_1")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("WA") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            if (tableName == "table_2_2")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("SLAND") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            // table_2_3 does not call ACTVLS; it asks for HHID, WA, LVSTKID and LVSTKCURR
            // directly. It can therefore be feasible when HHID_LVSTK, LVSTK or HH is absent, while
            // every table built on ACTVLS is not.
            if (tableName == "table_2_3")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("WA") &&
                        Val("LVSTKID") &&
                        Val("LVSTKCURR")
                    );
            }
            // HEADGENDER is required only here and in table_4_5, table_5_5 and table_8_4.
            if (tableName == "table_2_4")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("WA") &&
                        Val("HEADGENDER") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            if (tableName == "table_3_1")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("SLAND") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            if (tableName == "table_3_2")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("WA") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            // All table_4 entries need CURRTLU. table_4_1, table_4_2, table_4_3 and table_4_5 also
            // need ACTVLS, so both input lists must pass for them.
            if (tableName == "table_4_1")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("WA") &&
                        IsTableFeasible("CURRTLU") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            // Q_SLAND_RUR is checked only in this branch; the other land-related branches use
            // SLAND instead.
            if (tableName == "table_4_2")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("Q_SLAND_RUR") &&
                        IsTableFeasible("ACTVLS") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            if (tableName == "table_4_3")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("LVSTKID") &&
                        IsTableFeasible("ACTVLS") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            // table_4_4 skips ACTVLS and relies on CURRTLU plus HHID and LVSTKID. It can be
            // feasible when HHID_LVSTK or another ACTVLS-only input is all that is missing.
            if (tableName == "table_4_4")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("LVSTKID") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            if (tableName == "table_4_5")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        Val("HEADGENDER") &&
                        Val("LVSTKID") &&
                        IsTableFeasible("CURRTLU") &&
                        IsTableFeasible("ACTVLS")
                    );
            }
            // Many later groups vary over a shared base in the same way: _1 adds WA, _2 adds
            // SLAND, _3 adds CURRTLU or goes through TTT3, and _4 uses the base alone. Here the
            // base is ACTVLS, and table_5_5 adds HEADGENDER.
            if (tableName == "table_5_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("WA")
                    );
            }
            if (tableName == "table_5_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("SLAND")
                    );
            }
            // Combining two base tables means both input lists must pass. For example, a missing
            // TLUCOEFF makes table_5_3 false even when every ACTVLS input is present.
            if (tableName == "table_5_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            // table_5_4 is feasible exactly when ACTVLS is, the same as table_6_2 below.
            if (tableName == "table_5_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS")
                    );
            }
            if (tableName == "table_5_5")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("HEADGENDER")
                    );
            }
            // table_6_1 needs both ACTVLS and POOR. HHID is checked in both, while WA and PLINE
            // come only through POOR.
            if (tableName == "table_6_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        IsTableFeasible("POOR")
                    );
            }
            if (tableName == "table_6_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS")
                    );
            }
            // table_7_1 and table_7_2 use CURRTLU without ACTVLS, so LVSTKID is not required for
            // them.
            if (tableName == "table_7_1")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            if (tableName == "table_7_2")
            {
                return Val("DATAFILE") &&
                    (
                        Val("HHID") &&
                        IsTableFeasible("CURRTLU") &&
                        Val("WA")
                    );
            }
            // Each table_8 entry checks LVSTKINCOME and TOTINCOME before ACTVLS. If TOTINCOME is
            // missing, evaluation stops before ACTVLS is called.
            if (tableName == "table_8_1")
            {
                return Val("DATAFILE") &&
                    (
                        Val("LVSTKINCOME") &&
                        Val("TOTINCOME") &&
                        IsTableFeasible("ACTVLS") &&
                        Val("WA")
                    );
            }
            if (tableName == "table_8_2")
            {
                return Val("DATAFILE") &&
                    (
                        Val("LVSTKINCOME") &&
                        Val("TOTINCOME") &&
                        IsTableFeasible("ACTVLS") &&
                        Val("SLAND")
                    );
            }
            if (tableName == "table_8_3")
            {
                return Val("DATAFILE") &&
                    (
                        Val("LVSTKINCOME") &&
                        Val("TOTINCOME") &&
                        IsTableFeasible("ACTVLS") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            if (tableName == "table_8_4")
            {
                return Val("DATAFILE") &&
                    (
                        Val("LVSTKINCOME") &&
                        Val("TOTINCOME") &&
                        IsTableFeasible("ACTVLS") &&
                        Val("HEADGENDER") &&
                        Val("WA")
                    );
            }
            // The table_9 group adds LVSTKINIT to ACTVLS. table_9_3 and table_9_4 have identical
            // conditions, so they always answer alike.
            if (tableName == "table_9_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKINIT") &&
                        Val("WA")
                    );
            }
            if (tableName == "table_9_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKINIT") &&
                        Val("SLAND")
                    );
            }
            if (tableName == "table_9_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKINIT")
                    );
            }
            if (tableName == "table_9_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKINIT")
                    );
            }
            // Groups 10 to 15 go through TTT1 to TTT3. For example, table_10_1 calls TTT1, which
            // calls ACTVLS, so it needs DATAFILE, the six ACTVLS inputs, WA and LVSTKSOLD, with
            // DATAFILE checked at each of the three levels.
            if (tableName == "table_10_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT1") &&
                        Val("LVSTKSOLD")
                    );
            }
            if (tableName == "table_10_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT2") &&
                        Val("LVSTKSOLD")
                    );
            }
            if (tableName == "table_10_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT3") &&
                        Val("LVSTKSOLD")
                    );
            }
            // The _4 entries call ACTVLS directly. Since TTT3 adds only LVSTKCURR, which ACTVLS
            // already checks, table_10_3 and table_10_4 answer alike whenever Val is consistent,
            // and the same holds for the _3 and _4 entries of groups 11 to 15.
            if (tableName == "table_10_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKSOLD")
                    );
            }
            // Group 11 repeats the group 10 structure with LVSTKBORN in place of LVSTKSOLD.
            if (tableName == "table_11_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT1") &&
                        Val("LVSTKBORN")
                    );
            }
            if (tableName == "table_11_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT2") &&
                        Val("LVSTKBORN")
                    );
            }
            if (tableName == "table_11_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT3") &&
                        Val("LVSTKBORN")
                    );
            }
            if (tableName == "table_11_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKBORN")
                    );
            }
            // Group 12 repeats the same structure with LVSTKLOST.
            if (tableName == "table_12_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT1") &&
                        Val("LVSTKLOST")
                    );
            }
            if (tableName == "table_12_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT2") &&
                        Val("LVSTKLOST")
                    );
            }
            if (tableName == "table_12_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT3") &&
                        Val("LVSTKLOST")
                    );
            }
            if (tableName == "table_12_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKLOST")
                    );
            }
            // Group 13 repeats the same structure with LVSTKGIVEN.
            if (tableName == "table_13_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT1") &&
                        Val("LVSTKGIVEN")
                    );
            }
            if (tableName == "table_13_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT2") &&
                        Val("LVSTKGIVEN")
                    );
            }
            if (tableName == "table_13_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT3") &&
                        Val("LVSTKGIVEN")
                    );
            }
            if (tableName == "table_13_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKGIVEN")
                    );
            }
            // Group 14 repeats the same structure with LVSTKSLTR.
            if (tableName == "table_14_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT1") &&
                        Val("LVSTKSLTR")
                    );
            }
            if (tableName == "table_14_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT2") &&
                        Val("LVSTKSLTR")
                    );
            }
            if (tableName == "table_14_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT3") &&
                        Val("LVSTKSLTR")
                    );
            }
            if (tableName == "table_14_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKSLTR")
                    );
            }
            // Group 15 repeats the same structure with LVSTKVACC.
            if (tableName == "table_15_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT1") &&
                        Val("LVSTKVACC")
                    );
            }
            if (tableName == "table_15_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT2") &&
                        Val("LVSTKVACC")
                    );
            }
            if (tableName == "table_15_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TTT3") &&
                        Val("LVSTKVACC")
                    );
            }
            if (tableName == "table_15_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("ACTVLS") &&
                        Val("LVSTKVACC")
                    );
            }
            // The table_16 group builds on TPT16. table_16_3 also needs CURRTLU, so it requires
            // both the PRODVOLUME inputs and the TLU inputs.
            if (tableName == "table_16_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPT16") &&
                        Val("WA")
                    );
            }
            if (tableName == "table_16_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPT16") &&
                        Val("SLAND")
                    );
            }
            if (tableName == "table_16_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPT16") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            if (tableName == "table_16_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPT16")
                    );
            }
            // The table_17 group mirrors table_16 over TPTA1. Only table_17_3 also requires
            // LVSTKCURR, and it gets that requirement through CURRTLU, not through TPT1.
            if (tableName == "table_17_1")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPTA1") &&
                        Val("WA")
                    );
            }
            if (tableName == "table_17_2")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPTA1") &&
                        Val("SLAND")
                    );
            }
            if (tableName == "table_17_3")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPTA1") &&
                        IsTableFeasible("CURRTLU")
                    );
            }
            if (tableName == "table_17_4")
            {
                return Val("DATAFILE") &&
                    (
                        IsTableFeasible("TPTA1")
                    );
            }

            // Any name not matched above, including null, a differently cased name or an unknown
            // table, gets the inherited answer. This override never returns false for a name it
            // does not recognise; that decision is left to TablesValidator.
            return base.IsTableFeasible(tableName);
        }
    }
}
