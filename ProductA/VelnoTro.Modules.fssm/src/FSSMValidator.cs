/*
 * Decides, for each output table name, whether that table can be produced, and returns true or
 * false from a chain of name checks in one override. Each branch combines Val checks on named keys
 * with recursive IsTableFeasible calls on shared groups such as SATS_MACRO, SATS_DEC, SATS_BARE,
 * SATS_MDER, SATS_BASE, SATS_PRO, SATS_AA and SATS_MICRO, so one group's rule is reused by many
 * tables. The first branch whose name matches returns its result, and any other name is passed to
 * TablesValidator. The module definition supplier creates one instance and hands it to the host.
 */
using ValidationBuilder;

namespace VelnoTro.Modules.FSSM
{
    /// <summary>
    /// Declares no fields, so each call walks the whole dependency chain again. For example, a
    /// fgrpc_ check evaluates SATS_BASE, which evaluates SATS_BARE, then SATS_DEC and possibly
    /// SATS_MACRO, and then SATS_MACRO once more for the fgrpc_ rule itself.
    /// </summary>
    public class FSSMValidator : TablesValidator
    {
        #region FSSMTableLogic
        /// <summary>
        /// Returns whether table given by name is feasible
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <returns>Whether table given by name is feasible</returns>
        // add table dependencies in this function
        public override bool IsTableFeasible(string tableName)
        {
            // Every named branch in this method tests DATAFILE first, and && short-circuits, so a
            // false DATAFILE ends the check before any other key is looked at. SATS_MACRO needs
            // all five FSSM_FD* keys plus MACRO. One missing key fails every table that lists
            // SATS_MACRO directly.
            if (tableName == "SATS_MACRO") // For SATS
                return (Val("DATAFILE") &&
                    Val("FSSM_FDPRO") &&
                    Val("FSSM_FDCAR") &&
                    Val("FSSM_FDFAT") &&
                    Val("FSSM_FDALC") &&
                    Val("FSSM_FDFIB") &&
                    Val("MACRO"));

            // SATS_DEC has two routes: the full SATS_MACRO group, or KCAL together with
            // FSSM_FDKCAL. For example, if FSSM_FDFIB is missing, SATS_MACRO is false, but with
            // KCAL and FSSM_FDKCAL present SATS_DEC is still true. Because || short-circuits, the
            // KCAL pair is checked only when SATS_MACRO fails.
            if (tableName == "SATS_DEC") // For SATS - we need either this table or energy, protein, fat, carbs, fiber
                return (Val("DATAFILE") &&
                    (IsTableFeasible("SATS_MACRO") ||
                    (Val("KCAL") &&
                    Val("FSSM_FDKCAL"))));

            // SATS_MDER and SATS_MICR below differ only by FSSM_HEIGHT. A file with FSSM_AGE and
            // FSSM_GENDER but no height therefore satisfies SATS_MICR and fails SATS_MDER.
            if (tableName == "SATS_MDER") // For SATS
                return (Val("DATAFILE") &&
                      Val("FSSM_AGE") &&
                      Val("FSSM_GENDER") &&
                      Val("FSSM_HEIGHT"));

            if (tableName == "SATS_MICR") // For SATS
                return (Val("DATAFILE") &&
                      Val("FSSM_AGE") &&
                      Val("FSSM_GENDER"));

            // SATS_BARE is the base group for most tables below. It needs all eleven listed FSSM_
            // keys plus SATS_DEC, so it inherits SATS_DEC's two-route rule and can pass without
            // the full SATS_MACRO group.
            if (tableName == "SATS_BARE") // For SATS
                return (Val("DATAFILE") &&
                      Val("FSSM_HHID") &&
                      Val("FSSM_HHWEIGHT") &&
                      Val("FSSM_REGION") &&
                      Val("FSSM_URBAN") &&
                      Val("FSSM_THHINC") &&
                      Val("FSSM_FITEM") &&
                      Val("FSSM_FQUANTY") &&
                      Val("FSSM_FSOURCE") &&
                      Val("FSSM_FMONVA") &&
                      Val("FSSM_NCTITEM") &&
                      Val("FSSM_REFUSE") &&
                      IsTableFeasible("SATS_DEC"));

            // SATS_BASE is SATS_BARE plus SATS_MDER. A table that lists SATS_BASE therefore also
            // needs FSSM_AGE, FSSM_GENDER and FSSM_HEIGHT on top of everything SATS_BARE needs.
            if (tableName == "SATS_BASE") // For SATS
                return (Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    IsTableFeasible("SATS_MDER"));

            // Unlike the all-of groups, SATS_MICRO is satisfied by any one of the eleven keys
            // listed, so DATAFILE plus only FSSM_CALCIUM is enough. FSSM_FOLATE, FSSM_ZINC,
            // FSSM_FE_HAEM and FSSM_FE_NHAEM are not in this list, so a file with only those fails
            // this group.
            if (tableName == "SATS_MICRO") // For SATS
                return (Val("DATAFILE") &&
                (Val("FSSM_RETINOL") || Val("FSSM_BETACAR") || Val("FSSM_RAEVITA") ||Val("FSSM_VIT_B1") || Val("FSSM_VIT_B2") || Val("FSSM_VIT_B6") || Val("FSSM_VIT_B12") || Val("FSSM_VIT_C") || Val("FSSM_CALCIUM") || Val("FSSM_FE_ANIM") || Val("FSSM_FE_NANIM")));

            // SATS_PRO needs only FSSM_FDPRO and MACRO, so it can hold while SATS_MACRO fails on
            // another FSSM_FD* key.
            if (tableName == "SATS_PRO") // For SATS
                return (Val("DATAFILE") &&
                      Val("FSSM_FDPRO") &&
                      Val ("MACRO"));

            // SATS_AA needs all eleven listed FSSM_ keys, then SATS_PRO (which brings in MACRO and
            // FSSM_FDPRO), and then AAOK. AAOK is evaluated only after everything else has passed.
            if (tableName == "SATS_AA") // For SATS
                return (Val("DATAFILE") &&
                      Val("FSSM_ISOLEUC") &&
                      Val("FSSM_LEUCINE") &&
                      Val("FSSM_LYSINE") &&
                      Val("FSSM_METHION") &&
                      Val("FSSM_PHENYL") &&
                      Val("FSSM_THREON") &&
                      Val("FSSM_TRYPTO") &&
                      Val("FSSM_VALINE") &&
                      Val("FSSM_HISTID") &&
                      Val("FSSM_CYSTEINE") &&
                      Val("FSSM_TYROSINE") &&
                      IsTableFeasible("SATS_PRO") &&
                      Val("AAOK"));

            // pou_table1, pou_table2 and annex_cv share this rule. SATS_BARE and SATS_MDER
            // together equal the SATS_BASE group, here checked as two calls with FDAGGROK between
            // them. Each branch is written out separately, so editing one leaves the others
            // unchanged.
            if (tableName == "pou_table1") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MDER");

            if (tableName == "pou_table2") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MDER");

            // frtfy_table1 to frtfy_table3 share one rule. None of them needs SATS_MDER, so
            // FSSM_AGE, FSSM_GENDER and FSSM_HEIGHT do not affect them.
            if (tableName == "frtfy_table1") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDITEMOK");

            if (tableName == "frtfy_table2") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDITEMOK");

            if (tableName == "frtfy_table3") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDITEMOK");

            // fct_summ is the only fct_ table that checks FSSM_THHCEXP together with SATS_MDER.
            // fct_inc10ile checks FSSM_THHCEXP without SATS_MDER, and the mvprop and decprop
            // tables check neither.
            if (tableName == "fct_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDAGGROK") &&
                     Val("FSSM_THHCEXP") &&
                    IsTableFeasible("SATS_MDER");

            if (tableName == "fct_inc10ile") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK") && 
                    Val("FSSM_THHCEXP");

            if (tableName == "fct_mvprop") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK");

            if (tableName == "fct_mvprop_i10") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK");

            if (tableName == "fct_decprop") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK");

            if (tableName == "fct_decprop_i10") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK"); 

            // Here SATS_MACRO is required outright, so the KCAL route that can satisfy SATS_DEC
            // inside SATS_BARE does not stand in for it. SATS_MACRO may also be evaluated twice:
            // once inside SATS_BARE and once here.
            if (tableName == "fct_nutrsumm") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MACRO");

            // The four nutr tables from here on use SATS_BASE instead of SATS_BARE, so unlike
            // fct_nutrsumm they also need FSSM_HEIGHT, FSSM_AGE and FSSM_GENDER.
            if (tableName == "fct_nutrenergy") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MACRO"); 

            if (tableName == "fct_nutrenergy_quintiles") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MACRO"); 

            if (tableName == "fct_nutrdensity") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MACRO");

            if (tableName == "fct_nutr_regvsquint") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK") &&
                    IsTableFeasible("SATS_MACRO");

            // The fitemc_dec tables (plain, area and region) need only SATS_BARE and FDITEMOK.
            // Each matching fitemc_protein table adds SATS_PRO.
            if (tableName == "fitemc_dec") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDITEMOK");

            if (tableName == "fitemc_protein") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                       Val("FDITEMOK") &&
                    IsTableFeasible("SATS_PRO"); 

            if (tableName == "fitemc_dec_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDITEMOK");

            if (tableName == "fitemc_protein_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                       Val("FDITEMOK") &&
                    IsTableFeasible("SATS_PRO"); 

            if (tableName == "fitemc_dec_region") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                    Val("FDITEMOK");

            if (tableName == "fitemc_protein_region") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                       Val("FDITEMOK") &&
                    IsTableFeasible("SATS_PRO");

            // dietary_pattern differs from the fgrpc_ tables below only in checking DIVGRPOK where
            // they check FDGRPOK.
            if (tableName == "dietary_pattern") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("DIVGRPOK");

            // Every fgrpc_ table from here through fgrpc_summ_firstq_alt uses the same rule:
            // SATS_BASE, SATS_MACRO, FSSM_NCTGRP and FDGRPOK.
            if (tableName == "fgrpc_summary") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK"); 

            if (tableName == "fgrpc_costs") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            if (tableName == "fgrpc_prop") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            if (tableName == "fgrpc_summ_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK"); 

            if (tableName == "fgrpc_prop_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            if (tableName == "fgrpc_summ_region") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            if (tableName == "fgrpc_summ_inc5") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            if (tableName == "fgrpc_summ_firstq") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            if (tableName == "fgrpc_summ_firstq_alt") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_MACRO") &&
                     Val("FSSM_NCTGRP") &&
                     Val("FDGRPOK");

            // All ineqt_ tables rest on SATS_BASE and FDAGGROK. Only ineqt_btwq_refr_summ and
            // ineqt_elast also check FSSM_THHCEXP.
            if (tableName == "ineqt_btwq_refr_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK") && 
                    Val("FSSM_THHCEXP");

            if (tableName == "ineqt_btwq_refr_mvprop") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK");

            if (tableName == "ineqt_btwq_refr_decprop") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK");

            if (tableName == "ineqt_refr_mv") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK");

            if (tableName == "ineqt_elast") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                    Val("FDAGGROK") && 
                    Val("FSSM_THHCEXP");

            // SATS_MICR and SATS_MDER both contain FSSM_AGE and FSSM_GENDER, so those keys are
            // evaluated twice. The last parenthesised part is an any-of, so FSSM_BETACAR alone
            // satisfies it.
            if (tableName == "fmknutr_vita") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     IsTableFeasible("SATS_MICR") &&
                     Val("FDMICROOK") &&
                    IsTableFeasible("SATS_MDER") &&
                    (Val("FSSM_RETINOL") || Val("FSSM_BETACAR") || Val("FSSM_RAEVITA")); 

            // FSSM_FOLATE counts here even though it is not part of the SATS_MICRO group.
            if (tableName == "fmknutr_vitb") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     IsTableFeasible("SATS_MICR") &&
                     Val("FDMICROOK") &&
                    IsTableFeasible("SATS_MDER") &&
                    (Val("FSSM_VIT_B1") || Val("FSSM_VIT_B2") || Val("FSSM_VIT_B6") || Val("FSSM_VIT_B12") || Val("FSSM_FOLATE"));

            if (tableName == "fmknutr_vitc_ca") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     IsTableFeasible("SATS_MICR") &&
                     Val("FDMICROOK") &&
                    IsTableFeasible("SATS_MDER") &&
                    (Val("FSSM_VIT_C") || Val("FSSM_CALCIUM"));

            // This is the only fmknutr_ branch that also needs FSSM_NCTGRP. Its final part accepts
            // any one of the five keys listed.
            if (tableName == "fmknutr_haem_iron") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     IsTableFeasible("SATS_MICR") &&
                     Val("FDMICROOK") &&
                    IsTableFeasible("SATS_MDER") &&
                    Val("FSSM_NCTGRP") && 
                    (Val("FSSM_FE_ANIM") || Val("FSSM_FE_NANIM") || Val("FSSM_FE_HAEM") || Val("FSSM_FE_NHAEM") || Val("FSSM_ZINC"));

            // The two density tables drop SATS_MDER, so they need FSSM_AGE and FSSM_GENDER through
            // SATS_MICR but not FSSM_HEIGHT.
            if (tableName == "fmknutr_vitamin_density") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     IsTableFeasible("SATS_MICR") &&
                     Val("FDMICROOK") &&
                    (Val("FSSM_RAEVITA") || Val("FSSM_VIT_B1") || Val("FSSM_VIT_B2") || Val("FSSM_VIT_B6") || Val("FSSM_VIT_B12") || Val("FSSM_VIT_C") || Val("FSSM_FOLATE"));

            // Grouping matters here: FSSM_CALCIUM or FSSM_ZINC alone is enough, but the FE pair
            // counts only when both keys are present. For example, FSSM_FE_ANIM alone, with no
            // calcium or zinc key, gives false.
            if (tableName == "fmknutr_minerals_density") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     IsTableFeasible("SATS_MICR") &&
                     Val("FDMICROOK") &&
                (Val("FSSM_CALCIUM") || Val("FSSM_ZINC") || (Val("FSSM_FE_ANIM") && Val("FSSM_FE_NANIM")));

            // Both fmknutr_aa tables check FDMICROOK rather than FDITEMOK. Through SATS_AA they
            // also need SATS_PRO's FSSM_FDPRO and MACRO.
            if (tableName == "fmknutr_aa_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     Val("FDMICROOK") && 
                    IsTableFeasible("SATS_AA");

            if (tableName == "fmknutr_aa_protein") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     Val("FDMICROOK") && 
                    IsTableFeasible("SATS_AA");

            // The six fmknutrgrp_ tables share this rule: SATS_BARE, FDITEMOK, FSSM_NCTGRP and the
            // any-of SATS_MICRO group.
            if (tableName == "fmknutrgrp_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") &&
                    Val("FSSM_NCTGRP") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutrgrp_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") &&
                    Val("FSSM_NCTGRP") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutrgrp_quint") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") &&
                    Val("FSSM_NCTGRP") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutrgrp_reg") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") &&
                    Val("FSSM_NCTGRP") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutrgrp_frac") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") &&
                    Val("FSSM_NCTGRP") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutrgrp_frac_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") &&
                    Val("FSSM_NCTGRP") && 
                    IsTableFeasible("SATS_MICRO");

            // The three fmknutritem_ tables use the fmknutrgrp_ rule without FSSM_NCTGRP.
            if (tableName == "fmknutritem_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutritem_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") && 
                    IsTableFeasible("SATS_MICRO");

            if (tableName == "fmknutritem_reg") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDITEMOK") && 
                    IsTableFeasible("SATS_MICRO");

            // The seven faagrp_ tables share this rule: SATS_BASE, SATS_AA, FDITEMOK and
            // FSSM_NCTGRP.
            if (tableName == "faagrp_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            if (tableName == "faagrp_frac") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            if (tableName == "faagrp_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            if (tableName == "faagrp_frac_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            if (tableName == "faagrp_quint") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            if (tableName == "faagrp_reg") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            if (tableName == "faagrp_frac_reg") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK") && 
                    Val("FSSM_NCTGRP");

            // The three faaitem_ tables use the faagrp_ rule without FSSM_NCTGRP.
            if (tableName == "faaitem_summ") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK");

            if (tableName == "faaitem_area") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK");

            if (tableName == "faaitem_reg") // For SATS
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BASE") &&
                     IsTableFeasible("SATS_AA") &&
                     Val("FDITEMOK");

            if (tableName == "annex_cv") 
                return Val("DATAFILE") &&
                     IsTableFeasible("SATS_BARE") &&
                     Val("FDAGGROK") && 
                    IsTableFeasible("SATS_MDER");
            // Custom table types
            if (tableName == "F1")
                return Val("DATAFILE") &&
               (Val("CUSTMEAN") && Val("CUSTOUT"));

            if (tableName == "F2")
                return Val("DATAFILE") &&
                (Val("CUSTMEDIAN") && Val("CUSTOUT"));

            if (tableName == "F3")
                return Val("DATAFILE") &&
                (Val("CUSTTOTAL") && Val("CUSTOUT"));

            // F4 is the only custom type that needs both CUSTOUT and CUSTOUT2.
            if (tableName == "F4")
                return Val("DATAFILE") &&
                (Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2"));

            if (tableName == "F5")
                return Val("DATAFILE") &&
                (Val("CUSTROWPROP") && Val("CUSTCOL"));

            if (tableName == "F6")
                return Val("DATAFILE") &&
                (Val("CUSTCOLPROP") && Val("CUSTROW"));

            if (tableName == "F7")
                return Val("DATAFILE") &&
               (Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT"));

            if (tableName == "F8")
                return Val("DATAFILE") &&
                (Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT"));

            if (tableName == "F9")
                return Val("DATAFILE") &&
               (Val("CUSTCOUNTW") && Val("WEIGHTS"));

            // CUSTOMT is always required. If ISSTATA is false, the negation makes the inner ||
            // true at once and none of F1 to F9 is checked. If ISSTATA is true, at least one of F1
            // to F9 must pass; for example, CUSTMEDIAN with CUSTOUT passes through F2.
            if ((tableName == "custom_table"))
                return Val("DATAFILE") &&
                    (Val("CUSTOMT") && ((!Val("ISSTATA")) ||
                       IsTableFeasible("F1") || IsTableFeasible("F2") ||
                        IsTableFeasible("F3") || IsTableFeasible("F4") ||
                        IsTableFeasible("F5") || IsTableFeasible("F6") ||
                        IsTableFeasible("F7") || IsTableFeasible("F8") ||
                        IsTableFeasible("F9")));

            // Names are compared with ==, which is ordinal and case-sensitive. A name in a
            // different case, a name not listed above, or null matches no branch and is decided by
            // TablesValidator.
            return base.IsTableFeasible(tableName);
        }
        #endregion
    }
}
