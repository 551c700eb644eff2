/*
 * Decides, for a table name, whether the loaded inputs are enough to build that table in the
 * gender module. IsTableFeasible compares the name against a fixed set of names using
 * case-sensitive string equality and returns the result of the first matching rule; names with no
 * rule fall through to the base TablesValidator. Each rule combines Val checks on input names with
 * recursive calls for helper names such as REQ, EDUC_C, POOR, LFS, REGRESSIONVARS, INDGROUPS and
 * HHGROUPS, so changing a helper rule changes every table built on it. Because && and ||
 * short-circuit, a failed DATAFILE check ends a rule before any nested call runs.
 */
namespace VelnoTro.Modules.Gender
{
    using VelnoTro.Core;
    using VelnoTro.Local;
    using ValidationBuilder;
    // 1. Class must be of request type
    //     public class Core : TablesValidator
    // 2. Function must a be of request type
    //     public override bool IsTableFeasible(string tableName)
    public class GenderValidator : TablesValidator
    {
        // 4. For every of your tables provide logical expression validating NOT the input parameters but rather the input variables that require particular input parameters. Section 1.
        public override bool IsTableFeasible(string tableName)
        {
            // 5. Section 2. È The following expressions are identical. Should be identical for each of the tables
            if (tableName == "stats")
            {
                // The stats table depends on the DATAFILE check alone.
                return Val("DATAFILE") && Val("DATAFILE");
                }
            
            // REQ is a helper name used by most rules below: it holds when both DATAFILE and
            // GENDER pass, so any table requiring it is infeasible without a gender input.
            if (tableName == "REQ") {return Val("DATAFILE")&& Val("GENDER");}
            // EDUC_C accepts either PRMRY_C or SCNDRY_C; for example, a file with only SCNDRY_C
            // still satisfies it, and through it can satisfy gpop, ghh_distr, teduc_att and
            // several labour tables.
            if (tableName == "EDUC_C"){return Val("DATAFILE")&&(Val("PRMRY_C")||(Val("SCNDRY_C")));}
            // POOR needs both WA and PLINE; with only one of them, any rule that has POOR as its
            // only satisfied alternative fails.
            if (tableName == "POOR"){return   Val("DATAFILE") &&(Val("WA")&&Val("PLINE"));}
            // LFS needs both EMPLOYED and UNEMPLOYED, unlike glfp_type and gemp_occ, which check
            // EMPLOYED directly and so work without UNEMPLOYED.
            if (tableName == "LFS"){return Val("DATAFILE")&&(Val("EMPLOYED")&&Val("UNEMPLOYED"));}
            
            // gpop needs REQ plus at least one grouping input. Trace: with DATAFILE, GENDER and WA
            // but no PLINE, AGE, URBAN, REGION, CUSTOMIND or education inputs, REQ is true but
            // POOR is false, so gpop and tpop are both false; adding AGE makes both true.
            if (tableName == "gpop"){return Val("DATAFILE")&&(IsTableFeasible("REQ")&&((Val("AGE"))||(Val("URBAN"))||(Val("REGION"))||(IsTableFeasible("EDUC_C"))||(IsTableFeasible("POOR"))||(Val("CUSTOMIND"))));}
            // Each t-prefixed table defined only as its g-counterpart, here and below, changes
            // feasibility whenever that g-rule changes.
            if (tableName == "tpop"){return Val("DATAFILE")&&(IsTableFeasible("gpop"));}
            // Household tables need HEAD and HHID in addition to REQ, then at least one of the
            // listed groupings.
            if (tableName == "ghh_pov"){return Val("DATAFILE") &&(IsTableFeasible("REQ")&&Val("HEAD")&&Val("HHID") &&((Val("URBAN"))||(Val("REGION"))||(IsTableFeasible("POOR"))));}
            if (tableName == "thh_pov"){return Val("DATAFILE")&&(IsTableFeasible("ghh_pov"));}
            if (tableName == "ghh_distr"){return Val("DATAFILE") &&(IsTableFeasible("REQ")&&Val("HEAD")&&Val("HHID")&&((Val("URBAN"))||(Val("AGE"))||(IsTableFeasible("EDUC_C"))||(Val("MARITALSTAT"))));}
            if (tableName == "thh_distr"){return Val("DATAFILE")&&(IsTableFeasible("ghh_distr"));}
            // ghh_distr1 repeats the ghh_pov condition rather than the ghh_distr one, so the two
            // distribution variants can differ in feasibility.
            if (tableName == "ghh_distr1"){return Val("DATAFILE") &&(IsTableFeasible("REQ")&&Val("HEAD")&&Val("HHID") &&((Val("URBAN"))||(Val("REGION"))||(IsTableFeasible("POOR"))));}
            if (tableName == "thh_distr1"){return Val("DATAFILE")&&(IsTableFeasible("ghh_distr1"));}
            
            if (tableName == "thh_comp"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("HEAD") && Val("HHID") && ((Val("URBAN")) || (Val("AGE")) ||  (IsTableFeasible("POOR"))));}
            // The dependency-ratio table has no optional groupings: REQ, HHID and AGE must all
            // pass.
            if (tableName == "thh_depratio"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("HHID") && Val("AGE"));}
            //2.1.4 Distribution of famiies within quantiles
            if (tableName == "tpoor_dist"){return Val("DATAFILE") &&(IsTableFeasible("REQ")&&((Val("AGE"))||(Val("MARITALSTAT"))||(IsTableFeasible("EDUC_C"))||(IsTableFeasible("POOR"))||(Val("CUSTOMIND"))));}
            // gpyramid requires every one of AGE, URBAN and POOR, so it is stricter than gpop,
            // which needs only one grouping.
            if (tableName == "gpyramid"){return Val("DATAFILE")&&(IsTableFeasible("REQ")&&Val("AGE")&&Val("URBAN")&&IsTableFeasible("POOR"));}
            // glfp_type checks EMPLOYED directly and then needs at least one job-characteristic
            // input among FTPT, FORMAL, BROAD_SCTR, WORKCAT and PUBLIC_SCTR.
            if (tableName == "glfp_type"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EMPLOYED") && ((Val("FTPT")) || (Val("FORMAL")) || (Val("BROAD_SCTR")) || (Val("WORKCAT")) || (Val("PUBLIC_SCTR"))));}
            if (tableName == "glfp_women"){return Val("DATAFILE")&&(IsTableFeasible("REQ")&&(IsTableFeasible("LFS")));}
            if (tableName == "glfp_agri_dec"){return Val("DATAFILE")&&(IsTableFeasible("REQ")&&(Val("AGE"))&&(Val("WA"))&&(Val("AGRI")));}
            if (tableName == "glfp_wcat_dec"){return Val("DATAFILE")&&(IsTableFeasible("REQ")&&(Val("AGE"))&&(Val("WA"))&&(Val("WORKCAT")));}

            //             2.5.4 Distribution of male and female employees across occupation (and industry) categories

            if (tableName == "gemp_occ"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EMPLOYED") && Val("OCCUPATION"));}
            if (tableName == "gemp_sctr"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EMPLOYED")&& Val("SECTOR"));}
            
            //gwomen_agri_dec



            if (tableName == "gwomen_agri_dec"){return Val("DATAFILE") && IsTableFeasible("glfp_agri_dec");}
            // gwomen_wcat_dec follows glfp_wcat_dec, just as the agricultural variant above
            // follows glfp_agri_dec.
            if (tableName == "gwomen_wcat_dec"){return Val("DATAFILE") && IsTableFeasible("glfp_wcat_dec");}
            //2.5.4
            if (tableName == "earinigs_pdf2"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EARNINGS")&& Val("HOURS"));}

            //2.6.1 Oaxaca-Blinder
            if (tableName == "mf_conccurve"){return Val("DATAFILE") &&(IsTableFeasible("REQ")  && Val("WORKCAT"));}
            
            //2.7 Education

            if (tableName == "teduc_enrol"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("PRMRY") && Val("SCNDRY"));}
            // teduc_enrol_gross uses the same condition as teduc_enrol: PRMRY and SCNDRY are both
            // required, unlike EDUC_C, which needs only one of the _C inputs.
            if (tableName == "teduc_enrol_gross"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("PRMRY") && Val("SCNDRY"));}
            if (tableName == "teduc_att"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && IsTableFeasible("EDUC_C"));}
            // teduc_years requires AGE and EDUCYEARS and then at least one of HEAD, URBAN, POOR,
            // WA or REGION.
            if (tableName == "teduc_years"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGE") && Val("EDUCYEARS")&& ((Val("HEAD")) ||(Val("URBAN")) || (IsTableFeasible("POOR"))||(Val("WA"))||(Val("REGION"))));}
            
            //         2.8 Health and nutrition 

            if (tableName == "theath_out"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("HLTHNUTRI") && ((Val("HEAD")) ||(Val("URBAN")) || (IsTableFeasible("POOR")) ||  (Val("WA")) ||  (Val("REGION"))));}
            // theath_women adds MATHLTH and AGE to the same grouping alternatives used by
            // theath_out.
            if (tableName == "theath_women"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("MATHLTH")  && Val("AGE") && ((Val("HEAD")) ||(Val("URBAN")) || (IsTableFeasible("POOR"))||(Val("WA"))||(Val("REGION"))));}
            
            //         2.9 Labor market  
            
            if (tableName == "tlab_rates"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && IsTableFeasible("LFS") && ((Val("MARITALSTAT"))  || (Val("AGEGR"))   ||  (IsTableFeasible("EDUC_C"))   ||  (IsTableFeasible("POOR"))));}
            if (tableName == "tlab_rates1"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && IsTableFeasible("LFS") && ((Val("URBAN")) ||  (IsTableFeasible("POOR")) ||  (Val("WA"))));}
            if (tableName == "tlab_rates_urb"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("URBAN")&&IsTableFeasible("LFS")&& ((Val("MARITALSTAT")) ||  (Val("AGEGR"))  ||  (IsTableFeasible("EDUC_C"))  ||  (IsTableFeasible("POOR"))));}
            // The household-head breakdown adds HEAD and HHID to the tlab_rates condition; the
            // other groupings stay as alternatives.
            if (tableName == "tlab_rates_hhsex"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("HEAD") && Val("HHID")&& IsTableFeasible("LFS")&& ((Val("MARITALSTAT")) ||  (Val("AGEGR")) ||  (IsTableFeasible("EDUC_C")) ||  (IsTableFeasible("POOR"))));}
            if (tableName == "tlab_rates_child"){return Val("DATAFILE") &&(IsTableFeasible("REQ")  && IsTableFeasible("LFS") &&  Val("AGE") && ((Val("HEAD")) ||  (Val("URBAN"))));}
            if (tableName == "tlab_distr")              {return Val("DATAFILE") &&(IsTableFeasible("REQ")  && IsTableFeasible("LFS") &&  Val("URBAN"));}
            if (tableName == "tlab_olf")                {return Val("DATAFILE") &&(IsTableFeasible("REQ")  && IsTableFeasible("LFS") &&  Val("PRMRY") && ((Val("HEAD")) || (Val("URBAN")) || (IsTableFeasible("POOR")) ||  (Val("WA")) ||  (Val("REGION"))));}
            if (tableName == "temp_status_urb")         {return Val("DATAFILE") &&(IsTableFeasible("REQ") && IsTableFeasible("LFS")&& ((Val("FTPT")) || (Val("FORMAL")) || (Val("BROAD_SCTR")) || (Val("WORKCAT"))));}
            if (tableName == "thours_mean")             {return Val("DATAFILE") &&(IsTableFeasible("REQ") && IsTableFeasible("LFS")&& ((Val("FTPT")) || (Val("FORMAL")) || (Val("BROAD_SCTR")) || (Val("WORKCAT"))));}
            // The parentheses make SECTOR and OCCUPATION alternatives while URBAN and HOURS stay
            // mandatory; without them && would bind first and change the rule.
            if (tableName == "thours_mean1"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EMPLOYED") && (Val("SECTOR") ||Val("OCCUPATION")) && Val("URBAN")&& Val("HOURS"));}
            if (tableName == "tearn_mean"){return Val("DATAFILE") &&(IsTableFeasible("REQ") && IsTableFeasible("LFS")&& Val("URBAN")&&Val("EARNINGS")&& ((Val("FTPT")) || (Val("FORMAL")) || (Val("BROAD_SCTR")) || (Val("WORKCAT"))));}
            // tearn_median has no conditions of its own and follows tearn_mean.
            if (tableName == "tearn_median")            {return Val("DATAFILE") &&(IsTableFeasible("tearn_mean"));}
            // tearn_mean1 checks GENDER directly instead of REQ, which gives the same requirement
            // since REQ is DATAFILE with GENDER; it needs EMPLOYED but not LFS.
            if (tableName == "tearn_mean1"){return Val("DATAFILE") &&(Val("GENDER") && Val("EMPLOYED") && (Val("SECTOR") ||Val("OCCUPATION")) && Val("URBAN")&& Val("EARNINGS"));}
            if (tableName == "tearn_median1")          {return Val("DATAFILE") &&(IsTableFeasible("tearn_mean1"));}
            
            // Section 3. È Equations

            if (tableName == "REGRESSIONVARS")          {return Val("DATAFILE") &&((Val("AGEGR")) || (IsTableFeasible("EDUC_C")) || (Val("REGION")) || (Val("URBAN")));}
            // REGRESSIONVARS_FULL holds whenever REGRESSIONVARS does and also when SECTOR alone is
            // present; a file whose only regressor is SECTOR therefore passes the _full variants
            // but not the plain ones.
            if (tableName == "REGRESSIONVARS_FULL")     {return Val("DATAFILE") &&((IsTableFeasible("REGRESSIONVARS")) || (Val("SECTOR")));}
            // OAXACAVARS bundles REQ with EARNINGS, HOURS and WORKCAT; every Oaxaca table below
            // needs it.
            if (tableName == "OAXACAVARS")              {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EARNINGS")&& Val("HOURS") && Val("WORKCAT"));}
            if (tableName == "twage_oaxaca")            {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "gwage_oaxaca")            {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "twage_oaxaca_sel")        {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "gwage_oaxaca_sel")        {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "twage_oaxaca_full")       {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "gwage_oaxaca_full")       {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "twage_oaxaca_sel_full")   {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "gwage_oaxaca_sel_full")   {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS") && IsTableFeasible("REGRESSIONVARS_FULL"));}
            // Because REGRESSIONVARS implies REGRESSIONVARS_FULL, this result equals OAXACAVARS
            // together with REGRESSIONVARS.
            if (tableName == "tself_oaxaca")            {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS")&&IsTableFeasible("REGRESSIONVARS")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "gself_oaxaca")            {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS")&&IsTableFeasible("REGRESSIONVARS")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "tself_oaxaca_full")       {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "gself_oaxaca_full")       {return Val("DATAFILE") &&(IsTableFeasible("OAXACAVARS")&&IsTableFeasible("REGRESSIONVARS_FULL"));}


            // NOPO requires REQ, AGE and WORKCAT plus at least one of URBAN, REGION, EDUC_C or
            // SECTOR; both tnopodecomp tables follow it.
            if (tableName == "NOPO")                    {return Val("DATAFILE")&&(IsTableFeasible("REQ")&&Val("AGE") && Val("WORKCAT")&& ((Val("URBAN")) ||  (Val("REGION")) ||  (IsTableFeasible("EDUC_C")) ||  (Val("SECTOR"))));}
            if (tableName == "tnopodecomp")             {return Val("DATAFILE") && IsTableFeasible("NOPO");}
            
            if (tableName == "tnopodecomp_self")        {return Val("DATAFILE") && IsTableFeasible("NOPO");}

            // The wage and self-employment jmp decompositions share one pattern; only the
            // regressor helper differs, REGRESSIONVARS for plain and block variants and
            // REGRESSIONVARS_FULL for the _full ones.
            if (tableName == "twagejmp_decomp")         {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "gwagejmp_decomp")         {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "twagejmp_decomp_blocks")  {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "twagejmp_decomp_full")    {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "twagejmp_decomp_full_blocks") {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "tselfjmp_decomp")         {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "gselfjmp_decomp")         {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "tselfjmp_decomp_blocks")  {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS"));}
            if (tableName == "tselfjmp_decomp_full")    {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "gselfjmp_decomp_full")    {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            if (tableName == "tselfjmp_decomp_full_blocks") {return Val("DATAFILE")  &&(IsTableFeasible("REQ") && Val("AGE") && Val("WORKCAT")&&IsTableFeasible("REGRESSIONVARS_FULL"));}
            //Section 2.10 Social indicators
            if (tableName == "tduncan")                 {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("OCCUPATION"));}
            if (tableName == "taccres_1")               {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("ACCRSRC"));}
            if (tableName == "tagency_1")               {return Val("DATAFILE") &&(IsTableFeasible("REQ") && ((Val("AGE1MAR"))||(Val("AGE1BIRTH"))));}
            // INDGROUPS has no REQ requirement and holds if any one individual grouping passes,
            // including LFS.
            if (tableName == "INDGROUPS")               {return Val("DATAFILE") &&(((Val("AGE"))  || (Val("MARITALSTAT"))  ||  (IsTableFeasible("EDUC_C"))  ||  (IsTableFeasible("LFS"))  ||  (Val("CUSTOMIND"))));}

            // HEAD counts only together with GENDER, whereas URBAN, POOR, WA, REGION or CUSTOMHH
            // each suffice alone; for example HEAD with URBAN passes via URBAN, but HEAD alone
            // fails.
            if (tableName == "HHGROUPS")               {return Val("DATAFILE")&&(((Val("HEAD"))&&(Val("GENDER")))|| ((Val("URBAN"))  || (IsTableFeasible("POOR"))  ||  (Val("WA")) || (Val("REGION"))) || (Val("CUSTOMHH")));}
            // Each agency topic has an individual version using INDGROUPS and a household version
            // using HHGROUPS; both also need REQ and the topic input.
            if (tableName == "tagency_family")           {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYFAMILY")&&IsTableFeasible("INDGROUPS"));}
            if (tableName == "tagency_family_hh")        {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYFAMILY")&&IsTableFeasible("HHGROUPS")); }

            if (tableName == "tagency_mobility")         {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYMOBILITY")&&IsTableFeasible("INDGROUPS"));}
            if (tableName == "tagency_mobility_hh")      {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYMOBILITY")&&IsTableFeasible("HHGROUPS"));}

            if (tableName == "tagency_violence")         {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYVIOLENCE")&&IsTableFeasible("INDGROUPS"));}
            if (tableName == "tagency_violence_hh")      {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYVIOLENCE")&&IsTableFeasible("HHGROUPS"));}

            if (tableName == "tagency_resources")        {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYRESOURCES")&&IsTableFeasible("INDGROUPS"));}
            if (tableName == "tagency_resources_hh")     {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("AGENCYRESOURCES")&&IsTableFeasible("HHGROUPS"));}
            if (tableName == "earinigs_pdf1")            {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EARNINGS"));}
            if (tableName == "earnings_pdf2")            {return Val("DATAFILE") &&(IsTableFeasible("REQ") && Val("EARNINGS"));}
            // F1 to F15 each pair one custom statistic input with the other inputs it is computed
            // over; they feed custom_table below.
            if (tableName == "F1")                      {return Val("DATAFILE") && (Val("CUSTMEAN")  && Val("CUSTOUT"));}
            if (tableName == "F2")                      {return Val("DATAFILE") && (Val("CUSTMEDIAN")  && Val("CUSTOUT"));}
            if (tableName == "F3")                      {return Val("DATAFILE") && (Val("CUSTTOTAL")  && Val("CUSTOUT"));}
            if (tableName == "F4")                      {return Val("DATAFILE") && (Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2"));}
            if (tableName == "F5")                      {return Val("DATAFILE") && (Val("CUSTROWPROP") && Val("CUSTCOL"));}
            if (tableName == "F6")                      {return Val("DATAFILE") && (Val("CUSTCOLPROP") && Val("CUSTROW") );}
            if (tableName == "F7")                      {return Val("DATAFILE") && (Val("CUSTROWDIST")  &&  Val("CUSTCOL")  && Val("CUSTOUT"));}
            if (tableName == "F8")                      {return Val("DATAFILE") && (Val("CUSTCOLDIST") &&  Val("CUSTROW") && Val("CUSTOUT") );}
            // F9 to F11 need WA and PLINE, the same pair as POOR, alongside their own custom
            // input.
            if (tableName == "F9")                      {return Val("DATAFILE") && (Val("CUSTP0") && Val("WA")&& Val("PLINE")) ;}
            if (tableName == "F10")                     {return Val("DATAFILE") && (Val("CUSTP1") &&  Val("WA") && Val("PLINE") );}
            if (tableName == "F11")                     {return Val("DATAFILE") && (Val("CUSTP2") &&  Val("WA") && Val("PLINE") );}
            if (tableName == "F12")                     {return Val("DATAFILE") && (Val("CUSTGINI") &&  Val("CUSTOUT") );}
            if (tableName == "F13")                     {return Val("DATAFILE") && (Val("CUSTTHEIL") &&  Val("CUSTOUT") );}
            if (tableName == "F14")                     {return Val("DATAFILE") && (Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2"));}
            if (tableName == "F15")                     {return Val("DATAFILE") && (Val("CUSTCOUNTW") && Val("WEIGHTS"));}
            // custom_table needs DATAFILE and CUSTOMT; when the ISSTATA check fails that is
            // enough, otherwise at least one of F1 to F15 must pass, checked left to right and
            // stopping at the first true one.
            if (tableName == "custom_table")            {return Val("DATAFILE") && Val("CUSTOMT") &&(!Val("ISSTATA") || IsTableFeasible("F1") || IsTableFeasible("F2") || IsTableFeasible("F3") || IsTableFeasible("F4") || IsTableFeasible("F5") || IsTableFeasible("F6") || IsTableFeasible("F7") || IsTableFeasible("F8")|| IsTableFeasible("F9") || IsTableFeasible("F10") || IsTableFeasible("F11") || IsTableFeasible("F12") || IsTableFeasible("F13") || IsTableFeasible("F14") || IsTableFeasible("F15"));}
            // 7. To guarantee that validation is passed for *any* table that is not required by other modules, one should add the line below.
            return base.IsTableFeasible(tableName);
        }
    }
}
