/*
 * Decides whether a named table, graph or formula item can be produced by matching its exact name
 * and requiring each key listed for it to pass the inherited Val check. The single override is a
 * chain of name tests. The first matching name returns a boolean built from && and || over Val
 * calls, and names that match nothing go to the base validator. The custom_table entry calls the
 * same method again for the F1 through F15 names, and those branches only call Val, so that
 * recursion goes one level deep. No state is kept in this class.
 */
namespace VelnoTro.Modules.Edu
{
    /// <summary>
    /// For every name it does not list, the override keeps the base validator's answer, so a new
    /// item needs its own branch placed before the final fallback.
    /// </summary>
    public class EduValidator : ValidationBuilder.TablesValidator
    {
        /// <summary>
        /// Checks if a table is feasible. This function can be overridden in extended validators 
        /// </summary>
        public override bool IsTableFeasible(string tableName)
        {
            // Name tests use string ==, an ordinal, case-sensitive comparison, so names such as
            // "Stats" or "TABLE1" match no branch here and reach the base method, and so does a
            // null name. The stats item depends on DATAFILE alone.
            if (tableName == "stats")
                return Val("DATAFILE") && Val("DATAFILE");
            // Most items share the prefix DATAFILE, HHID, AGE, GENDER. Because && short-circuits,
            // the first key that fails ends the check and the remaining keys are not consulted.
            if (tableName == "table1")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY");
            // This ten-key set (PRMRY and GRADE with their _L and _C variants) is repeated for
            // table5, table6, ntable10 and graph3, so a change to one of these has to be copied to
            // the others by hand.
            if (tableName == "table2")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("PRMRY_L") && Val("PRMRY_C") && Val("GRADE") && Val("GRADE_L") && Val("GRADE_C");
            if (tableName == "table3")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("GRADE");
            if (tableName == "table4")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY");
            if (tableName == "table5")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("PRMRY_L") && Val("PRMRY_C") && Val("GRADE") && Val("GRADE_L") && Val("GRADE_C");
            if (tableName == "table6")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("PRMRY_L") && Val("PRMRY_C") && Val("GRADE") && Val("GRADE_L") && Val("GRADE_C");
            if (tableName == "table7")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("GRADE");
            // table8 and table14 add EVERSCH. table9 to table12 need only the _C variants of PRMRY
            // and GRADE, not the bare keys.
            if (tableName == "table8")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EVERSCH") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "table9")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "table10")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "table11")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "table12")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "table13")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("GRADE");
            if (tableName == "table14")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EVERSCH");
            // The parenthesised group asks for at least one of the seven EXP_ keys. For example,
            // with PRMRY and ANNUAL_SPEND passing and only EXP_BOOKS passing among the expense
            // keys, table15 is feasible. table16 and table17 use the same group but replace PRMRY
            // with SCNDRY and PSTSCNDRY.
            if (tableName == "table15")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("ANNUAL_SPEND") && (Val("EXP_FEES") || Val("EXP_BOOKS") || Val("EXP_TRANSP") || Val("EXP_FOOD") || Val("EXP_UNIF") || Val("EXP_CONTRIB") || Val("EXP_OTHER"));
            if (tableName == "table16")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("SCNDRY") && Val("ANNUAL_SPEND") && (Val("EXP_FEES") || Val("EXP_BOOKS") || Val("EXP_TRANSP") || Val("EXP_FOOD") || Val("EXP_UNIF") || Val("EXP_CONTRIB") || Val("EXP_OTHER"));
            if (tableName == "table17")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PSTSCNDRY") && Val("ANNUAL_SPEND") && (Val("EXP_FEES") || Val("EXP_BOOKS") || Val("EXP_TRANSP") || Val("EXP_FOOD") || Val("EXP_UNIF") || Val("EXP_CONTRIB") || Val("EXP_OTHER"));

            if (tableName == "ntable1")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EARNINGS");
            // ntable2, ntable2a and ntable2b require both EMPLOYED and UNEMPLOYED, not just one of
            // them. The a and b variants list identical keys, both adding PRMRY.
            if (tableName == "ntable2")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EMPLOYED") && Val("UNEMPLOYED");
            if (tableName == "ntable2a")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EMPLOYED") && Val("UNEMPLOYED") && Val("PRMRY");
            if (tableName == "ntable2b")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EMPLOYED") && Val("UNEMPLOYED") && Val("PRMRY");
            if (tableName == "ntable3")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("RSNOSCH");
            if (tableName == "ntable4")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("SECTOR");
            if (tableName == "ntable5")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EARNINGS") && Val("HOURS") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "ntable6")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("HEAD") && Val("SPOUSE");
            if (tableName == "ntable7")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY");
            // The group (EXPRNCE || AGE) is satisfied by either key. It comes after the required
            // AGE check, which must already have passed for evaluation to reach it.
            if (tableName == "ntable8")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EARNINGS") && Val("HOURS") && (Val("EXPRNCE") || Val("AGE")) && Val("PRMRY_C") && Val("GRADE_C");

            if (tableName == "ntable9")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");

            if (tableName == "ntable10")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("PRMRY_L") && Val("PRMRY_C") && Val("GRADE") && Val("GRADE_L") && Val("GRADE_C");

            // Graph items reuse the key sets of the tables, and graph5a and graph5b list identical
            // keys.
            if (tableName == "graph1")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "graph2")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY");
            if (tableName == "graph3")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY") && Val("PRMRY_L") && Val("PRMRY_C") && Val("GRADE") && Val("GRADE_L") && Val("GRADE_C");
            if (tableName == "graph4")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY");
            if (tableName == "graph5a")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "graph5b")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");

            if (tableName == "ngraph1")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "ngraph2")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EARNINGS") && Val("HOURS");

            if (tableName == "ngraph3")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("RSNOSCH");
            // ngraph4 repeats the ntable8 requirements exactly, including the EXPRNCE-or-AGE
            // group.
            if (tableName == "ngraph4")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("EARNINGS") && Val("HOURS") && (Val("EXPRNCE") || Val("AGE")) && Val("PRMRY_C") && Val("GRADE_C");
            if (tableName == "ngraph5a")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("PRMRY");
            if (tableName == "ngraph5b")
                return Val("DATAFILE") && Val("HHID") && Val("AGE") && Val("GENDER") && Val("SCNDRY");

            // F1 to F15 are the formula items. Each pairs one statistic key with the output or
            // dimension keys it needs, for example CUSTOUT for the single-measure items F1 to F3.
            if (tableName == "F1")
                return Val("DATAFILE") && Val("CUSTMEAN") && Val("CUSTOUT");
            if (tableName == "F2")
                return Val("DATAFILE") && Val("CUSTMEDIAN") && Val("CUSTOUT");
            if (tableName == "F3")
                return Val("DATAFILE") && Val("CUSTTOTAL") && Val("CUSTOUT");

            // F4 and F14 need the second output key CUSTOUT2 as well as CUSTOUT. F5 and F6 need a
            // column or row key instead of an output key, and F7 and F8 need both.
            if (tableName == "F4")
                return Val("DATAFILE") && Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2");
            if (tableName == "F5")
                return Val("DATAFILE") && Val("CUSTROWPROP") && Val("CUSTCOL");
            if (tableName == "F6")
                return Val("DATAFILE") && Val("CUSTCOLPROP") && Val("CUSTROW");

            if (tableName == "F7")
                return Val("DATAFILE") && Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT");
            if (tableName == "F8")
                return Val("DATAFILE") && Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT");

            // F9, F10 and F11 differ only in their statistic key, CUSTP0, CUSTP1 or CUSTP2, and
            // each also requires PCE and PLINE.
            if (tableName == "F9")
                return Val("DATAFILE") && Val("CUSTP0") && Val("PCE") && Val("PLINE");
            if (tableName == "F10")
                return Val("DATAFILE") && Val("CUSTP1") && Val("PCE") && Val("PLINE");
            if (tableName == "F11")
                return Val("DATAFILE") && Val("CUSTP2") && Val("PCE") && Val("PLINE");

            if (tableName == "F12")
                return Val("DATAFILE") && Val("CUSTGINI") && Val("CUSTOUT");
            if (tableName == "F13")
                return Val("DATAFILE") && Val("CUSTTHEIL") && Val("CUSTOUT");
            if (tableName == "F14")
                return Val("DATAFILE") && Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2");
            // F15 is the only formula item that requires WEIGHTS and no CUSTOUT.
            if (tableName == "F15")
                return Val("DATAFILE") && Val("CUSTCOUNTW") && Val("WEIGHTS");

            // After DATAFILE and CUSTOMT, the item is feasible when ISSTATA fails. Otherwise at
            // least one formula item must be feasible through a recursive call. For example, with
            // ISSTATA, CUSTGINI and CUSTOUT passing and F1 to F11 failing, F12 returns true and so
            // does custom_table. The calls run from F1 upward and stop at the first true result.
            if (tableName == "custom_table")
                return Val("DATAFILE") && Val("CUSTOMT") && (!Val("ISSTATA") || IsTableFeasible("F1") || IsTableFeasible("F2") || IsTableFeasible("F3") || IsTableFeasible("F4") || IsTableFeasible("F5") || IsTableFeasible("F6") || IsTableFeasible("F7") || IsTableFeasible("F8") || IsTableFeasible("F9") || IsTableFeasible("F10") || IsTableFeasible("F11") || IsTableFeasible("F12") || IsTableFeasible("F13") || IsTableFeasible("F14") || IsTableFeasible("F15"));

            // Any name not matched above, including unknown names, other casings and null, gets
            // the base validator's answer.
            return base.IsTableFeasible(tableName);
        } 
    }
}
