/*
 * Decides whether each named agro output table can be produced. It combines boolean Val checks on
 * field names with recursive calls to IsTableFeasible for four building-block names: REQ, LANDQ,
 * PP and CROP_PRICE. A request walks a chain of exact, case-sensitive string comparisons, and the
 * first matching branch returns its result. Any name not matched here is passed to the base
 * TablesValidator. Table branches start with Val("DATAFILE"), so short-circuit && stops at the
 * first failing check. The building blocks call only Val, so recursion never goes deeper than one
 * nested call.
 */
namespace VelnoTro.Modules.Agro
{
    /// <summary>
    /// Validates if required tables are available
    /// </summary>
    public class AgroValidator : ValidationBuilder.TablesValidator
    {
        /// <summary>
        /// Checks if a certain table is feasible meaning that all the required fields are available
        /// </summary>
        /// <param name="tableName">Name of the selected table</param>
        /// <returns>True/False</returns>
        public override bool IsTableFeasible(string tableName)
        {
            // REQ is the building block that most tables below require: DATAFILE plus four
            // household-level fields, all joined by &&, so the first false Val call ends the
            // evaluation and the remaining ones are not made.
            if (tableName == "REQ")
            {
                // The inner parentheses do not change the result, because every term is joined by
                // &&. If DATAFILE is false, none of the other four Val calls runs.
                return Val("DATAFILE")
                    && (Val("HHID")
                        && Val("URBAN")
                        && Val("REGION")
                        && Val("WA"));
            }
            // LANDQ is a building block that accepts either of two ways of describing land: the
            // plot pair, or the single SLAND field.
            if (tableName == "LANDQ")
            {
                // Since && binds tighter than ||, this reads DATAFILE && ((PLOT_HHID && PLOT_AREA)
                // || SLAND). Example: with PLOT_HHID true, PLOT_AREA false and SLAND true, the
                // result is true; with both plot fields true, SLAND is never evaluated; with
                // DATAFILE false, the result is false whatever the rest is. A new term written as
                // && X after SLAND would bind only to the SLAND alternative.
                return Val("DATAFILE")
                    && (Val("PLOT_HHID")
                        && Val("PLOT_AREA")
                        || Val("SLAND"));
            }
            // PP is the plot pair of LANDQ without the SLAND alternative. PP passing therefore
            // always means LANDQ passes, but not the reverse: SLAND alone satisfies LANDQ and
            // fails PP.
            if (tableName == "PP")
            {
                return Val("DATAFILE")
                    && (Val("PLOT_HHID")
                        && Val("PLOT_AREA"));
            }
            // CROP_PRICE is a building block of four crop fields, all required. It is used by
            // table_a45, table_a45t and table_a54 through table_a55t. price_table checks the same
            // four fields directly instead of calling this block.
            if (tableName == "CROP_PRICE")
            {
                return Val("DATAFILE")
                    && (Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_SOLDVAL")
                        && Val("CROP_SOLD"));
            }
            // Needs both REQ and LANDQ. Each nested call repeats Val("DATAFILE"), so with DATAFILE
            // true that field is checked three times per request. Tables a2, a3, a10, a11, a12 and
            // a19 use the same condition, written out separately, so editing one branch leaves the
            // others unchanged.
            if (tableName == "table_a1")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            if (tableName == "table_a2")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            if (tableName == "table_a3")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            // Needs only REQ and the stricter PP block, with no extra field, so SLAND alone cannot
            // make this table feasible.
            if (tableName == "table_a4")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP"));
            }
            // The calls run in the order REQ, LANDQ, PP, PLOT_TENANCY. LANDQ can only be false
            // when the plot pair is missing, and then PP would be false too. The result therefore
            // equals REQ && PP && PLOT_TENANCY, and PLOT_TENANCY is evaluated only when all three
            // table checks pass.
            if (tableName == "table_a5")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            // Table a6 has the same condition as a7, a8, a13, a14, a15 and a16: REQ, PP and
            // PLOT_TENANCY, with no LANDQ call.
            if (tableName == "table_a6")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            if (tableName == "table_a7")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            if (tableName == "table_a8")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            // Both PLOT_PROPTITLE and PLOT_OWNED are required, not either one. A data set with
            // only one of them makes this table false even when REQ and PP pass.
            if (tableName == "table_a9")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_PROPTITLE")
                        && Val("PLOT_OWNED"));
            }
            if (tableName == "table_a10")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            if (tableName == "table_a11")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            if (tableName == "table_a12")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            if (tableName == "table_a13")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            if (tableName == "table_a14")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            if (tableName == "table_a15")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            if (tableName == "table_a16")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_TENANCY"));
            }
            // Table a19 has the same REQ and LANDQ condition as a1, so SLAND without PLOT_AREA is
            // enough here.
            if (tableName == "table_a19")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ"));
            }
            // Tables a20 and a21 share this condition: REQ, PP and PLOT_IRRIG.
            if (tableName == "table_a20")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_IRRIG"));
            }
            if (tableName == "table_a21")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_IRRIG"));
            }
            // Tables a22 and a23 share this condition: REQ, PP and PLOT_EROSION.
            if (tableName == "table_a22")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_EROSION"));
            }
            if (tableName == "table_a23")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_EROSION"));
            }
            // Either PLOT_IRRIG or PLOT_EROSION suffices. With PLOT_IRRIG true, PLOT_EROSION is
            // not evaluated; with both false, the table is not feasible even when REQ and PP pass.
            // The parentheses around the pair matter: without them, PLOT_EROSION alone would make
            // the whole expression true, skipping DATAFILE, REQ and PP. Table a25 is identical.
            if (tableName == "table_a24")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && (Val("PLOT_IRRIG")
                            || Val("PLOT_EROSION")));
            }
            if (tableName == "table_a25")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && (Val("PLOT_IRRIG")
                            || Val("PLOT_EROSION")));
            }
            // Tables a26, a27, a26a and a27a need only REQ and PLOT_USER, with no plot-area block,
            // so neither PLOT_AREA nor SLAND is consulted.
            if (tableName == "table_a26")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_USER"));
            }
            if (tableName == "table_a27")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_USER"));
            }
            if (tableName == "table_a26a")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_USER"));
            }
            if (tableName == "table_a27a")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_USER"));
            }
            // Tables a28, a28t, a29 and a29t share this condition: REQ, PP and PLOT_LANDUSE.
            if (tableName == "table_a28")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_LANDUSE"));
            }
            if (tableName == "table_a28t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_LANDUSE"));
            }
            if (tableName == "table_a29")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_LANDUSE"));
            }
            if (tableName == "table_a29t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("PP")
                        && Val("PLOT_LANDUSE"));
            }
            // Using LANDQ rather than PP here means a data set with SLAND but without PLOT_AREA
            // can produce a30 and a31, while a28 through a29t would be false for the same data.
            // Table a31 is identical.
            if (tableName == "table_a30")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("PLOT_LANDUSE"));
            }
            if (tableName == "table_a31")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("PLOT_LANDUSE"));
            }
            // Needs REQ, LANDQ and the single field AGRO_MECH.
            if (tableName == "table_a32")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("AGRO_MECH"));
            }
            // Either fertilizer-use field suffices here, tried in the order written. Tables a34
            // and a35 each require one specific field, so a data set with only PLOT_CFERT_USE
            // passes a33 and a35 but fails a34.
            if (tableName == "table_a33")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && (Val("PLOT_OFERT_USE")
                            || Val("PLOT_CFERT_USE")));
            }
            // Needs PLOT_OFERT_USE alone among the fertilizer fields.
            if (tableName == "table_a34")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("PLOT_OFERT_USE"));
            }
            // Needs PLOT_CFERT_USE alone among the fertilizer fields.
            if (tableName == "table_a35")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("PLOT_CFERT_USE"));
            }
            // Tables a36 and a37 each add one use field to REQ and LANDQ: PLOT_PEST_USE and
            // PLOT_HLABOR_USE respectively.
            if (tableName == "table_a36")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("PLOT_PEST_USE"));
            }
            if (tableName == "table_a37")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("LANDQ")
                        && Val("PLOT_HLABOR_USE"));
            }
            // Tables a38 to a41 check PLOT_HHID directly rather than through PP or LANDQ, so
            // PLOT_AREA and SLAND play no part in them. Table a38 requires both fertilizer expense
            // fields, not either one as a33 does for use. Table a39 is identical.
            if (tableName == "table_a38")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_HHID")
                        && Val("PLOT_OFERT_EXP")
                        && Val("PLOT_CFERT_EXP"));
            }
            if (tableName == "table_a39")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_HHID")
                        && Val("PLOT_OFERT_EXP")
                        && Val("PLOT_CFERT_EXP"));
            }
            // Tables a40 and a41 each pair PLOT_HHID with one expense field: PLOT_PEST_EXP and
            // PLOT_HLABOR_EXP respectively.
            if (tableName == "table_a40")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PEST_EXP"));
            }
            if (tableName == "table_a41")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("PLOT_HHID")
                        && Val("PLOT_HLABOR_EXP"));
            }
            // Tables a42, a43 and a44 each need REQ plus a single household field: AGRO_TA,
            // AGRO_ORGANIZ and AGRO_CREDIT respectively.
            if (tableName == "table_a42")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("AGRO_TA"));
            }
            if (tableName == "table_a43")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("AGRO_ORGANIZ"));
            }
            if (tableName == "table_a44")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("AGRO_CREDIT"));
            }
            // Builds on CROP_PRICE, so CROP_HHID, CROP_CID, CROP_SOLDVAL and CROP_SOLD are all
            // required, plus CROP_PROD, which is checked only after CROP_PRICE passes. Table a45t
            // is identical.
            if (tableName == "table_a45")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("CROP_PRICE")
                        && Val("CROP_PROD"));
            }
            if (tableName == "table_a45t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && IsTableFeasible("CROP_PRICE")
                        && Val("CROP_PROD"));
            }
            // At least one of the seven fields inside the inner parentheses must pass; they are
            // tried in the order written, and evaluation stops at the first true one. CROP_HHID is
            // not required here, unlike a49 through a53t. Table a47 is identical.
            if (tableName == "table_a46")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("CROP_PROD")
                        && (Val("CROP_SOLD")
                            || Val("CROP_CONS")
                            || Val("CROP_GIVEN")
                            || Val("CROP_SPOIL")
                            || Val("CROP_SEEDS")
                            || Val("CROP_STORED")
                            || Val("CROP_OTHER")));
            }
            if (tableName == "table_a47")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("CROP_PROD")
                        && (Val("CROP_SOLD")
                            || Val("CROP_CONS")
                            || Val("CROP_GIVEN")
                            || Val("CROP_SPOIL")
                            || Val("CROP_SEEDS")
                            || Val("CROP_STORED")
                            || Val("CROP_OTHER")));
            }
            // Needs only REQ and CROP_HHID. Table a50 adds CROP_SOLD, and a51 adds CROP_PROD,
            // CROP_CID and CROP_SOLD.
            if (tableName == "table_a49")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID"));
            }
            if (tableName == "table_a50")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_SOLD"));
            }
            if (tableName == "table_a51")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_PROD")
                        && Val("CROP_CID")
                        && Val("CROP_SOLD"));
            }
            // Tables a52, a52t, a53 and a53t share this condition: REQ, CROP_HHID, CROP_CID and
            // CROP_PROD.
            if (tableName == "table_a52")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_PROD"));
            }
            if (tableName == "table_a52t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_PROD"));
            }
            if (tableName == "table_a53")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_PROD"));
            }
            if (tableName == "table_a53t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_PROD"));
            }
            // CROP_PRICE is evaluated last, after CROP_CID and CROP_PROD. Because CROP_PRICE
            // itself includes CROP_CID, that field is checked twice when the earlier terms pass.
            // Tables a54t, a55 and a55t are identical.
            if (tableName == "table_a54")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("CROP_PROD")
                        && IsTableFeasible("CROP_PRICE"));
            }
            if (tableName == "table_a54t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("CROP_PROD")
                        && IsTableFeasible("CROP_PRICE"));
            }
            if (tableName == "table_a55")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("CROP_PROD")
                        && IsTableFeasible("CROP_PRICE"));
            }
            if (tableName == "table_a55t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("CROP_PROD")
                        && IsTableFeasible("CROP_PRICE"));
            }
            // Links crop, plot and PC_ fields without using the PP block, so PLOT_PID is required
            // in addition to the plot pair. The last pair accepts either PC_PROP or NOINTERCROP:
            // with PC_PROP false and NOINTERCROP true, the result is still true if every other
            // field passes. Tables a56t, a57 and a57t share this condition.
            if (tableName == "table_a56")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PID")
                        && Val("PLOT_AREA")
                        && Val("PC_HHID")
                        && Val("PC_CID")
                        && Val("PC_PID")
                        && (Val("PC_PROP")
                            || Val("NOINTERCROP")));
            }
            if (tableName == "table_a56t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PID")
                        && Val("PLOT_AREA")
                        && Val("PC_HHID")
                        && Val("PC_CID")
                        && Val("PC_PID")
                        && (Val("PC_PROP")
                            || Val("NOINTERCROP")));
            }
            if (tableName == "table_a57")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PID")
                        && Val("PLOT_AREA")
                        && Val("PC_HHID")
                        && Val("PC_CID")
                        && Val("PC_PID")
                        && (Val("PC_PROP")
                            || Val("NOINTERCROP")));
            }
            if (tableName == "table_a57t")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PID")
                        && Val("PLOT_AREA")
                        && Val("PC_HHID")
                        && Val("PC_CID")
                        && Val("PC_PID")
                        && (Val("PC_PROP")
                            || Val("NOINTERCROP")));
            }
            // Same as a56, with CROP_PROD added after the PC_PROP or NOINTERCROP alternative. The
            // parentheses around that pair keep CROP_PROD required whichever alternative passes.
            // Table a59 is identical.
            if (tableName == "table_a58")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PID")
                        && Val("PLOT_AREA")
                        && Val("PC_HHID")
                        && Val("PC_CID")
                        && Val("PC_PID")
                        && (Val("PC_PROP")
                            || Val("NOINTERCROP"))
                        && Val("CROP_PROD"));
            }
            if (tableName == "table_a59")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_CID")
                        && Val("PLOT_HHID")
                        && Val("PLOT_PID")
                        && Val("PLOT_AREA")
                        && Val("PC_HHID")
                        && Val("PC_CID")
                        && Val("PC_PID")
                        && (Val("PC_PROP")
                            || Val("NOINTERCROP"))
                        && Val("CROP_PROD"));
            }
            // Needs REQ and the single field AGRO_DISTMRKT.
            if (tableName == "table_a60")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("AGRO_DISTMRKT"));
            }
            // Tables a61, a62 and a63 share this condition: REQ and SHOCK.
            if (tableName == "table_a61")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("SHOCK"));
            }
            if (tableName == "table_a62")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("SHOCK"));
            }
            if (tableName == "table_a63")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("SHOCK"));
            }
            // Tables a64 and a65 need CROP_SEEDSRC, and a66 and a67 need CROP_SEEDTYPE. All four
            // also require CROP_HHID and CROP_CID.
            if (tableName == "table_a64")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_SEEDSRC"));
            }
            if (tableName == "table_a65")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_SEEDSRC"));
            }
            if (tableName == "table_a66")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_SEEDTYPE"));
            }
            if (tableName == "table_a67")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_HHID")
                        && Val("CROP_CID")
                        && Val("CROP_SEEDTYPE"));
            }
            // Both income fields are required, not either one. Table a69 is identical.
            if (tableName == "table_a68")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("TOTINCOME")
                        && Val("CROPINCOME"));
            }
            if (tableName == "table_a69")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("TOTINCOME")
                        && Val("CROPINCOME"));
            }
            // This is the only table branch that does not call IsTableFeasible("REQ"). It checks
            // HHID directly but not URBAN, REGION or WA, so it can be feasible when REQ is not.
            if (tableName == "table_a98")
            {
                return Val("DATAFILE")
                    && (Val("HHID")
                        && Val("CROP_HHID")
                        && Val("CROP_CID"));
            }
            // Checks the same four crop fields as CROP_PRICE, listed directly, plus REQ, so its
            // result equals REQ && CROP_PRICE. Editing the CROP_PRICE branch does not change this
            // one.
            if (tableName == "price_table")
            {
                return Val("DATAFILE")
                    && (IsTableFeasible("REQ")
                        && Val("CROP_SOLD")
                        && Val("CROP_SOLDVAL")
                        && Val("CROP_HHID")
                        && Val("CROP_CID"));
            }
            // Any name not matched above goes to the base TablesValidator, whose result is
            // returned unchanged. This includes null, because == with null is false for every
            // literal, and names that differ only in letter case.
            return base.IsTableFeasible(tableName);
        }
    }
}
