/*
 * Decides whether a named output table can be produced by combining boolean checks on named keys
 * through Val. Tables that build on other tables call this method again for those prerequisites.
 * Every listed case first requires DATAFILE and then ANDs further keys, and C# short-circuiting
 * skips later Val calls and nested checks once one term is false. Nested calls go through the same
 * override, so "STATUS" and "REQ" act as shared building blocks for many tables, and F1 to F15
 * feed "custom_table". Names not listed here fall through to the base class.
 */
using ValidationBuilder;

namespace VelnoTro.Modules.Laborilo
{
    /// <summary>
    /// Overrides only IsTableFeasible; Val is not declared here and there is no static import, so
    /// it is inherited from TablesValidator or one of its bases.
    /// </summary>
    public class LaboriloValidator : TablesValidator
    {
        /// <summary>
        /// Returns true only when every requirement of the named table holds. Matching is an exact,
        /// case-sensitive string comparison, so "Stats" would not hit the "stats" case, and a null
        /// name matches no case and reaches the default branch. Within this switch recursion never
        /// loops: nested calls reach either leaves like "REQ", "STATUS" and F1 to F15, or cases
        /// that refer only to leaves, so nesting is at most two deep.
        /// </summary>
        public override bool IsTableFeasible(string tableName)
        {
            switch (tableName)
            {
                // STATISTICS 
                case "stats":
                    // Only DATAFILE is required, so "stats" is feasible whenever that single key
                    // holds, regardless of any field key.
                    return (Val("DATAFILE") 
                        && Val("DATAFILE")); //no point indicating a field here, whichever, as long as the file is there
                // "REQ" needs AGE and GENDER. Many tables below call IsTableFeasible("REQ")
                // instead of repeating these two checks, so changing this case changes all of them
                // at once.
                case "REQ":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && Val("GENDER")));
                // "STATUS" needs both EMPLOYED and UNEMPLOYED. Like "REQ", it is reused by many
                // tables, so editing it shifts every table that calls IsTableFeasible("STATUS").
                case "STATUS":
                    return (Val("DATAFILE")
                        && (Val("EMPLOYED")
                        && Val("UNEMPLOYED")));
                // Example: with DATAFILE, AGE and EMPLOYED true but UNEMPLOYED false, the nested
                // "STATUS" check returns false, so "summ" returns false even though its own AGE
                // check passed.
                case "summ":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && IsTableFeasible("STATUS")));
                // Needs both shared blocks, which together amount to AGE, GENDER, EMPLOYED and
                // UNEMPLOYED; DATAFILE is also checked again inside each nested call.
                case "summ_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")));
                // Gives the same result as "REQ", because DATAFILE is part of both.
                case "pop_sex_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")));
                // Checks GENDER and REGION directly without AGE, so this can be feasible when
                // "REQ" is not.
                case "pop_sex_reg":
                    return (Val("DATAFILE")
                        && (Val("GENDER")
                        && Val("REGION")));
                case "pop_urban_sex":
                    return (Val("DATAFILE")
                        && (Val("GENDER")
                        && Val("URBAN")));
                // Uses AGE and GENDER directly, the same pair that "REQ" checks, rather than
                // calling it.
                case "pop_workage_sex":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && Val("GENDER")));
                // Same keys as "pop_sex_reg": DATAFILE, GENDER and REGION.
                case "pop_workage_reg":
                    return (Val("DATAFILE")
                        && (Val("GENDER")
                        && Val("REGION")));
                // Equivalent to requiring "REQ" and "STATUS" together, with AGE and GENDER spelled
                // out.
                case "lfs_sex_age":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && Val("GENDER")
                        && IsTableFeasible("STATUS")));
                // Requires STATUS plus GENDER and REGION but not AGE, so it can pass when "REQ"
                // fails.
                case "lfs_sex_reg":
                    return (Val("DATAFILE")
                        && (Val("GENDER")
                        && IsTableFeasible("STATUS")
                        && Val("REGION")));
                // This case and "lfs_edu_age_sex" below check exactly the same keys, so they are
                // always feasible together.
                case "lfs_edu_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("EDUCAT")));
                case "lfs_edu_age_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("EDUCAT")));
                case "lfs_edu_reg":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("EDUCAT")
                        && Val("REGION")));
                // "lfs_cons_reg" extends this case with REGION, so whenever that one is feasible
                // this one is too.
                case "lfs_cons":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("WA")));
                case "lfs_cons_reg":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("WA")
                        && Val("REGION")));
                // "emp_epr_age" and "emp_epr_reg" differ only in adding AGE versus REGION on top
                // of STATUS.
                case "emp_epr_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("AGE")));
                case "emp_epr_reg":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("REGION")));
                case "emp_status_age":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && IsTableFeasible("STATUS")
                        && Val("WORKCAT")));
                case "emp_status_age_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("WORKCAT")));
                case "emp_status_reg":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("WORKCAT")
                        && Val("REGION")));
                // The inner OR makes this feasible when either EMP_OAW or EMP_CFW holds, and
                // EMP_CFW is not checked once EMP_OAW is true. Example: GENDER, EMPLOYED and
                // EMP_CFW true with EMP_OAW false still gives true.
                case "emp_vulnerable":
                    return (Val("DATAFILE")
                        && (Val("GENDER")
                        && Val("EMPLOYED")
                        && (Val("EMP_OAW") || Val("EMP_CFW"))));
                case "emp_sctr_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("SECTOR")));
                // Checks AGE directly rather than "REQ", so unlike "emp_sctr_sex" it does not
                // require GENDER.
                case "emp_sctr_reg":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && Val("EMPLOYED")
                        && Val("SECTOR")
                        && Val("REGION")));
                case "emp_occ_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("OCCUPATION")));
                case "emp_occ_reg":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("OCCUPATION")
                        && Val("REGION")));
                case "emp_stat_sctr":
                    return (Val("DATAFILE")
                        && (Val("EMPLOYED")
                        && Val("WORKCAT")
                        && Val("SECTOR")));
                // Reuses "emp_stat_sctr" and adds GENDER. The same pattern follows for
                // "emp_stat_occ", "emp_bsctr" and "emp_cntrtype", so a change to a base case
                // carries over to its "_sex" variant.
                case "emp_stat_sctr_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("emp_stat_sctr")
                        && Val("GENDER")));
                case "emp_stat_occ":
                    return (Val("DATAFILE")
                        && (Val("EMPLOYED")
                        && Val("WORKCAT")
                        && Val("OCCUPATION")));
                case "emp_stat_occ_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("emp_stat_occ")
                        && Val("GENDER")));
                case "emp_sctr_occ":
                    return (Val("DATAFILE")
                        && (Val("EMPLOYED")
                        && Val("WORKCAT")
                        && Val("OCCUPATION")
                        && Val("SECTOR")));
                case "emp_bsctr":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("OCCUPATION")
                        && Val("BROAD_SCTR")));
                case "emp_bsctr_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("emp_bsctr")
                        && Val("GENDER")));
                case "emp_cntrtype":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("CONTRACT")));
                case "emp_cntrtype_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("emp_cntrtype")
                        && Val("GENDER")));
                case "emp_public":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("PUBLIC_SCTR")
                        && Val("EMP_WAGE")));
                // The two JOB2 cases differ: this one takes AGE and GENDER through REQ, while
                // "emp_job2_workcat" checks GENDER and WORKCAT directly without AGE.
                case "emp_job2_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("JOB2")));
                case "emp_job2_workcat":
                    return (Val("DATAFILE")
                        && (Val("EMPLOYED")
                        && Val("GENDER")
                        && Val("WORKCAT")
                        && Val("JOB2")));
                case "emp_hours_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("HOURS")
                        && Val("GENDER")));
                case "emp_hours_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("STATUS")
                        && Val("HOURS")
                        && Val("AGE")));
                case "emp_hours_bsctr":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("SECTOR")));
                // Requires both shared blocks plus WORK_MORE and HOURS; EMPLOYED is covered
                // through STATUS.
                case "emp_timeunemp":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("WORK_MORE")
                        && Val("HOURS")));
                case "emp_union":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("UNION")));
                case "emp_ssc":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("SS_CONTR")));
                
                    
                // Every unemployment case requires both shared blocks. "unemp_youth" and
                // "unemp_youth_adult" need nothing more, and "unemp_duration" and "unemp_long"
                // share the UNEMPDUR check.
                case "unemp_sex_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")));
                case "unemp_sex_reg":
                    return (Val("DATAFILE")
                        && (Val("GENDER")
                        && IsTableFeasible("STATUS")
                        && Val("REGION")));
                case "unemp_duration":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("UNEMPDUR")));
                case "unemp_long":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("UNEMPDUR")));
                case "unemp_educ":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("EDUCAT")));
                case "unemp_youth":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")));
                case "unemp_youth_adult":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")));
                case "unemp_youth_educ":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("ENRSCH")));
                // Each poverty case requires REQ, STATUS, PLINE and WA, and the others add one
                // more key such as REGION, WORKCAT, SECTOR, EDUCAT or HOURS.
                case "pov_sex_age":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("PLINE")
                        && Val("WA")));
                case "pov_sex_reg":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("REGION")));
                // The closing parenthesis after STATUS ends the first group early, and a further
                // && joins the second group. Because && is associative and still evaluates left to
                // right, this gives the same result as one chain of all six checks.
                case "pov_stat_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")))
                    &&
                        (Val("PLINE")
                        && Val("WA")
                        && Val("WORKCAT"));
                case "pov_sctr_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("SECTOR")));
                case "pov_educ_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("EDUCAT")));
                case "pov_hours_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && IsTableFeasible("STATUS")
                        && Val("PLINE")
                        && Val("WA")
                        && Val("HOURS")));
                // Needs only REQ and INACTRSN, without EMPLOYED or STATUS.
                case "inact_reason":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("INACTRSN")));
                case "earn_occ":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("EARNINGS")
                        && Val("OCCUPATION")));
                case "earn_sect":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("EARNINGS")
                        && Val("SECTOR")));
                case "earn_edu":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EMPLOYED")
                        && Val("EARNINGS")
                        && Val("EDUCAT")));
                // Checks AGE directly instead of "REQ", so GENDER is not needed for this case.
                case "earn_edu_occ":
                    return (Val("DATAFILE")
                        && (Val("AGE")
                        && Val("EMPLOYED")
                        && Val("EARNINGS")
                        && Val("EDUCAT")
                        && Val("OCCUPATION")));
                case "earn_edu_occ_sex":
                    return (Val("DATAFILE")
                        && (IsTableFeasible("REQ")
                        && Val("EARNINGS")
                        && Val("EDUCAT")
                        && Val("OCCUPATION")));

                // CUSTOM TABLES
                case "F1":
                    // F1 to F15 each pair one function key with the input keys it is checked
                    // against; they are also the alternatives that can make "custom_table"
                    // feasible when ISSTATA holds.
                    return (Val("DATAFILE")
                        && (Val("CUSTMEAN")
                        && Val("CUSTOUT")));
                case "F2":
                    return (Val("DATAFILE")
                        && (Val("CUSTMEDIAN")
                        && Val("CUSTOUT")));
                case "F3":
                    return (Val("DATAFILE")
                        && (Val("CUSTTOTAL")
                        && Val("CUSTOUT")));
                // F4 and F14 are the only custom cases that require CUSTOUT2 as well as CUSTOUT.
                case "F4":
                    return (Val("DATAFILE")
                        && (Val("CUSTRATIO")
                        && Val("CUSTOUT")
                        && Val("CUSTOUT2")));
                // F5 and F7 require CUSTCOL, while F6 and F8 require CUSTROW; F5 and F6 do not
                // require CUSTOUT.
                case "F5":
                    return (Val("DATAFILE")
                        && (Val("CUSTROWPROP")
                        && Val("CUSTCOL")));
                case "F6":
                    return (Val("DATAFILE")
                        && (Val("CUSTCOLPROP")
                        && Val("CUSTROW")));
                case "F7":
                    return (Val("DATAFILE")
                        && (Val("CUSTROWDIST")
                        && Val("CUSTCOL")
                        && Val("CUSTOUT")));
                case "F8":
                    return (Val("DATAFILE")
                        && (Val("CUSTCOLDIST")
                        && Val("CUSTROW")
                        && Val("CUSTOUT")));
                // F9, F10 and F11 check PCE and PLINE instead of CUSTOUT, and differ only in their
                // function key.
                case "F9":
                    return (Val("DATAFILE")
                        && (Val("CUSTP0")
                        && Val("PCE")
                        && Val("PLINE")));
                case "F10":
                    return (Val("DATAFILE")
                        && (Val("CUSTP1")
                        && Val("PCE")
                        && Val("PLINE")));
                case "F11":
                    return (Val("DATAFILE")
                        && (Val("CUSTP2")
                        && Val("PCE")
                        && Val("PLINE")));
                case "F12":
                    return (Val("DATAFILE")
                        && (Val("CUSTGINI")
                        && Val("CUSTOUT")));
                case "F13":
                    return (Val("DATAFILE")
                        && (Val("CUSTTHEIL")
                        && Val("CUSTOUT")));
                case "F14":
                    return (Val("DATAFILE")
                        && (Val("CUSTCONCENTR")
                        && Val("CUSTOUT")
                        && Val("CUSTOUT2")));
                // F15 is the only custom case that checks WEIGHTS.
                case "F15":
                    return (Val("DATAFILE")
                        && (Val("CUSTCOUNTW")
                        && Val("WEIGHTS")));
                // When ISSTATA is false, !Val("ISSTATA") is true and the F checks are skipped, so
                // DATAFILE and CUSTOMT alone decide. When ISSTATA is true, the OR chain is tried
                // from F1 onward and stops at the first feasible entry. Example: with CUSTMEAN and
                // CUSTOUT true, F1 passes and F2 to F15 are never evaluated.
                case "custom_table":
                    return (Val("DATAFILE")
                        && Val("CUSTOMT")
                        // handle button visibility if the selected software is not Stata 
                        && (!Val("ISSTATA") || (
                            // allow this table only if at least one custom function table is feasible
                            IsTableFeasible("F1")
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
                            || IsTableFeasible("F15")
                        )));
                // Any name not listed above is delegated to the base implementation, so its result
                // comes from TablesValidator rather than from this switch.
                default:
                    return base.IsTableFeasible(tableName);
            }
        }
    }
}
