// Stand-in for Stata (see Program.cs): the data files the modules' Graphers draw a graph table
// from, <MODULE>_<table>.dta (or <MODULE>_<table>_y1.dta where the Grapher counts years), written
// through DSContainer with the variables the Grapher method reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DSContainer.Core;
using DSContainer.Core.Variables;

namespace StataStandIn
{
    internal partial class DataWork
    {
        /// <summary>
        /// Per graph table: an optional `y` (one year's file, _y1.dta) or `c` (changes: a variable
        /// whose expression names an input is the percent growth of its value from the dataset the
        /// job's CHNG1 names to the one CHNG2 names), the rows, and the variables
        /// `name=expression`. Rows: `p:IN` the percentiles 0, .01, .., 1 of input IN's variable;
        /// `e:IN` the exponents -5, -4.9, .., 5; `g:IN` its categories; `qN:IN` its N quantile
        /// groups; `a:IN` its five-year groups (code the group's upper age + 1); `t:IN` all rows in
        /// one; `v:IN` one row per variable of a grid input, each of all rows. Expressions: `p`, `code`, `lbl`
        /// (row label), `name` (label of the rows' variable), `cnt`, `share`, `mean:IN`, and on
        /// percentile rows `conc:IN` (cumulative share of IN in the rows' order), `gl:IN` (cumulative
        /// sum over all rows), `qv:IN` (IN's value at the percentile), `med:IN` (its median), `kd:IN`
        /// (its normal kernel density at that value, Silverman's bandwidth) and `gap:IN`, `gap2:IN`
        /// (mean shortfall below that value, and squared), on exponent rows `gm:IN` (generalized
        /// mean of IN's positive values) and `sgm:IN` (the same over their mean), on variable rows
        /// `cut:W:L` (percent of rows whose W, not below L, would be without the row's variable); then conditions
        /// `@IN#k` (IN is its k-th category) or `@A<B`, and a factor `*F`. A share is the percent of
        /// the rows meeting every condition among those meeting all but the last (without
        /// conditions, of all rows). `{k}` repeats a variable over the categories of the input with
        /// `#{k}`. A variable's label is that of its input with its conditions, else its conditions,
        /// else the rows' variable's. An input the job does not name, or not in the rows' dataset, gives missing values
        /// (a variable whose name ends in `?` is then left out).
        /// A series graph `s:INDICATORS:YEAR:PERIOD/d STAT [band=B]` (rbf) is written by WriteSeries.
        /// </summary>
        private static readonly Dictionary<string, string> Graphs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["FINHEALTH_g161"] = "p:TOTCONS p=p s1=conc:TAX",
            ["FINHEALTH_g162"] = "p:TOTCONS p=p s1=conc:OOP",
            ["FINHEALTH_g182"] = "p:TOTCONS p=p totexp=conc:OOP",
            ["FINHEALTH_g16"] = "q5:TOTCONS over=code over_lbl=lbl val1=mean:OOP",
            ["GENDER_glfp_agri_dec"] = "q10:WA dec=code s1_m=mean:AGRI@GENDER#1*100 s2_m=share@GENDER#1 s1_f=mean:AGRI@GENDER#2*100 s2_f=share@GENDER#2",
            ["GENDER_gwomen_agri_dec"] = "q10:WA dec=code s1=mean:AGRI@GENDER#2*100 s2=share@GENDER#2",
            ["GENDER_glfp_wcat_dec"] = "q10:WA dec=code s{k}_m=share@GENDER#1@WORKCAT#{k} s{k}_f=share@GENDER#2@WORKCAT#{k}",
            ["GENDER_gwomen_wcat_dec"] = "q10:WA dec=code s{k}=share@GENDER#2@WORKCAT#{k}",
            ["GENDER_glfp_type"] = "g:GENDER over_lbl=lbl val=mean:EMPLOYED*100",
            ["GENDER_glfp_women"] = "g:EMPLOYED over_lbl=lbl val=share@GENDER#2",
            ["GENDER_gemp_sctr"] = "g:SECTOR over_lbl=lbl val=share@GENDER#2",
            ["GENDER_gemp_occ"] = "g:OCCUPATION over_lbl=lbl val=share@GENDER#2",
            ["GENDER_gpyramid"] = "y a:AGE agegr=code left_t=cnt@GENDER#2 right_t=cnt@GENDER#1",
            ["GENDER_gpop"] = "t:GENDER over_lbl1=name over_lbl2=lbl y1=share@GENDER#1 y2=share@GENDER#2",
            ["GENDER_ghh_pov"] = "g:GENDER over_lbl1=name over_lbl2=lbl y1=share@HEAD#2@WA<PLINE y2=share@HEAD#2@PLINE<WA",
            ["GENDER_ghh_distr"] = "g:GENDER over_lbl1=name over_lbl2=lbl y1=share@HEAD#2 y2=share@HEAD#1",
            ["GENDER_ghh_distr1"] = "g:GENDER over_lbl1=name over_lbl2=lbl y1=share@HEAD#2 y2=share@HEAD#1",
            ["GENDER_mf_conccurve"] = "p:WORKCAT p=p*100 y1=conc:WORKCAT@GENDER#1*100 y2=conc:WORKCAT@GENDER#2*100",
            ["GENDER_gwage_oaxaca"] = "g:GENDER over_lbl=lbl y1=mean:EARNINGS y2=mean:HOURS",
            ["GENDER_gwage_oaxaca_sel"] = "g:GENDER over_lbl=lbl y1=mean:EARNINGS y2=mean:HOURS",
            ["GENDER_gwage_oaxaca_full"] = "g:GENDER over_lbl=lbl y1=mean:EARNINGS y2=mean:HOURS",
            ["GENDER_gwage_oaxaca_sel_full"] = "g:GENDER over_lbl=lbl y1=mean:EARNINGS y2=mean:HOURS",
            ["GENDER_gself_oaxaca"] = "g:GENDER over_lbl=lbl y1=mean:EARNINGS y2=mean:HOURS",
            ["GENDER_gself_oaxaca_full"] = "g:GENDER over_lbl=lbl y1=mean:EARNINGS y2=mean:HOURS",
            ["GENDER_gwagejmp_decomp"] = "q3:AGE over_lbl=lbl y1=mean:EARNINGS y2=mean:EARNINGS@GENDER#1 y3=mean:EARNINGS@GENDER#2 y4=cnt@GENDER#1 y5=cnt@GENDER#2 y6=cnt@WORKCAT#1 y7=cnt@WORKCAT#2",
            ["GENDER_gselfjmp_decomp"] = "q3:AGE over_lbl=lbl y1=mean:EARNINGS y2=mean:EARNINGS@GENDER#1 y3=mean:EARNINGS@GENDER#2 y4=cnt@GENDER#1 y5=cnt@GENDER#2 y6=cnt@WORKCAT#1 y7=cnt@WORKCAT#2",
            ["GENDER_gselfjmp_decomp_full"] = "q3:AGE over_lbl=lbl y1=mean:EARNINGS y2=mean:EARNINGS@GENDER#1 y3=mean:EARNINGS@GENDER#2 y4=cnt@GENDER#1 y5=cnt@GENDER#2 y6=cnt@WORKCAT#1 y7=cnt@WORKCAT#2",
            ["HEALTH_gcout"] = "p:WA p=p s1=conc:HEALTHOUTCOME",
            ["HEALTH_gcutil"] = "p:WA p=p s1=conc:HEALTHUTIL",
            ["HEALTH_gstdsia"] = "p:WA p=p s1=conc:WA",
            ["HEALTH_gpropcst"] = "p:WA p=p s1=conc:WA",
            ["HEALTH_glnrcst"] = "p:WA p=p s1=conc:WA",
            ["HEALTH_g15a"] = "q5:WA over_lbl=lbl s1=mean:HEALTHOUTCOME",
            ["HEALTH_g15b"] = "q5:WA over_lbl=lbl s1=mean:HEALTHOUTCOME",
            ["HEALTH_g151a"] = "q5:WA over_lbl=lbl s1=mean:HEALTHUTIL",
            ["HEALTH_g151b"] = "q5:WA over_lbl=lbl s1=mean:HEALTHUTIL",
            ["LABOR_ginequality"] = "y g:EDUCAT over=code over_lbl=lbl s1=mean:WA",
            ["LABOR_gearn_workcat"] = "y g:WORKCAT over=code over_lbl=lbl s1_ag=mean:EARNINGS@AGRI#2 s1_nag=mean:EARNINGS@AGRI#1",
            ["LABOR_geduc_sector"] = "y g:SECTOR over=code over_lbl=lbl s{k}=share@EDUCAT#{k}",
            ["LABOR_gempl_prmd"] = "y a:AGE agegr=code agegr_lbl=lbl div=1 left_t=cnt@URBAN#1 right_t=cnt@URBAN#2 left_p=cnt@URBAN#1@EMPLOYED#2 right_p=cnt@URBAN#2@EMPLOYED#2",
            ["LABOR_gstat_pie"] = "g:EMPLOYED over_lbl=lbl y1=share",
            ["LABOR_gpov_workcat_ur"] = "y g:WORKCAT over=code over_lbl=lbl s1=share@URBAN#2@WA<PLINE s2=share@URBAN#1@WA<PLINE",
            ["LABOR_gpov_status_ur"] = "y g:EMPLOYED over=code over_lbl=lbl s1=share@URBAN#2@WA<PLINE s2=share@URBAN#1@WA<PLINE",
            ["LABOR_gpov_hhstatus_ur"] = "y g:HEAD over=code over_lbl=lbl s1=share@URBAN#2@WA<PLINE s2=share@URBAN#1@WA<PLINE",
            ["LABOR_gpov_status"] = "t:AGE over_lbl=lbl s{k}=share@EMPLOYED#{k}@WA<PLINE",
            ["LABOR_gpov_hhstatus"] = "t:AGE over_lbl=lbl s{k}=share@HEAD#{k}@WA<PLINE",
            ["LABOR_gpov_workcat"] = "t:AGE over_lbl=lbl s{k}=share@WORKCAT#{k}@WA<PLINE",
            ["LABOR_gpoor_sector"] = "y g:SECTOR over=code over_lbl=lbl s1=share@WA<PLINE s2=share@PLINE<WA",
            ["LABOR_gpoor_status"] = "y g:EMPLOYED over=code over_lbl=lbl s1=share@WA<PLINE s2=share@PLINE<WA",
            ["LABOR_gemp_workcat"] = "y g:WORKCAT over=code over_lbl=lbl s1=share@WA<PLINE s2=share@PLINE<WA",
            ["POVINEQ_glorenz"] = "p:WA p=p y1t=conc:WA y1u=conc:WA@URBAN#2 y1r=conc:WA@URBAN#1",
            ["POVINEQ_gglorenz"] = "p:WA p=p div_y=1 y1t=gl:WA y1u=gl:WA@URBAN#2 y1r=gl:WA@URBAN#1",
            ["POVINEQ_gquantiles"] = "p:WA q=p div_y=1 y1t=qv:WA y1u=qv:WA@URBAN#2 y1r=qv:WA@URBAN#1",
            ["POVINEQ_gpovinc"] = "p:WA p=p div_x=1 x1t=qv:WA x1u=qv:WA@URBAN#2 x1r=qv:WA@URBAN#1",
            ["POVINEQ_ggenmean"] = "e:WA a=code div_y=1 y1t=gm:WA y1u=gm:WA@URBAN#2 y1r=gm:WA@URBAN#1",
            ["POVINEQ_gstdgenmean"] = "e:WA a=code y1t=sgm:WA y1u=sgm:WA@URBAN#2 y1r=sgm:WA@URBAN#1",
            ["POVINEQ_ggenmean_growth"] = "c e:WA a=code yt=gm:WA yu=gm:WA@URBAN#2 yr=gm:WA@URBAN#1",
            ["POVINEQ_glorenz_growth"] = "c p:WA p=p yt=gl:WA yu=gl:WA@URBAN#2 yr=gl:WA@URBAN#1",
            ["POVINEQ_ggicurve"] = "c p:WA q=p cil_yt=qv:WA del_yt=0 yu=qv:WA@URBAN#2 cil_yu=qv:WA@URBAN#2 del_yu=0 yr=qv:WA@URBAN#1 cil_yr=qv:WA@URBAN#1 del_yr=0",
            ["POVINEQ_gpyramid"] = "y a:AGE agegr=code left_t=cnt@GENDER#2 right_t=cnt@GENDER#1 left_p=cnt@GENDER#2@WA<PLINE right_p=cnt@GENDER#1@WA<PLINE",
            ["GENDER_earinigs_pdf1"] = "p:EARNINGS div_x=1 x1m=qv:EARNINGS@GENDER#1@WORKCAT#1 y1m=kd:EARNINGS@GENDER#1@WORKCAT#1 m1m=med:EARNINGS@GENDER#1@WORKCAT#1 x2m=qv:EARNINGS@GENDER#2@WORKCAT#1 y2m=kd:EARNINGS@GENDER#2@WORKCAT#1 m2m=med:EARNINGS@GENDER#2@WORKCAT#1 x1f=qv:EARNINGS@GENDER#1@WORKCAT#2 y1f=kd:EARNINGS@GENDER#1@WORKCAT#2 m1f=med:EARNINGS@GENDER#1@WORKCAT#2 x2f=qv:EARNINGS@GENDER#2@WORKCAT#2 y2f=kd:EARNINGS@GENDER#2@WORKCAT#2 m2f=med:EARNINGS@GENDER#2@WORKCAT#2",
            ["GENDER_earinigs_pdf2"] = "p:EARNINGS div_x=1 x1m=qv:EARNINGS@GENDER#1@WORKCAT#1 y1m=kd:EARNINGS@GENDER#1@WORKCAT#1 m1m=med:EARNINGS@GENDER#1@WORKCAT#1 x2m=qv:EARNINGS@GENDER#2@WORKCAT#1 y2m=kd:EARNINGS@GENDER#2@WORKCAT#1 m2m=med:EARNINGS@GENDER#2@WORKCAT#1 x1f=qv:EARNINGS@GENDER#1@WORKCAT#2 y1f=kd:EARNINGS@GENDER#1@WORKCAT#2 m1f=med:EARNINGS@GENDER#1@WORKCAT#2 x2f=qv:EARNINGS@GENDER#2@WORKCAT#2 y2f=kd:EARNINGS@GENDER#2@WORKCAT#2 m2f=med:EARNINGS@GENDER#2@WORKCAT#2",
            ["POVINEQ_gdensity"] = "p:WA div_x=1 x1t=qv:WA y1t=kd:WA m1t=med:WA x1u=qv:WA@URBAN#2 y1u=kd:WA@URBAN#2 m1u=med:WA@URBAN#2 x1r=qv:WA@URBAN#1 y1r=kd:WA@URBAN#1 m1r=med:WA@URBAN#1",
            ["POVINEQ_gpovdef"] = "p:WA div_x=1 div_y=1 x1t=qv:WA y1t=gap:WA x1u=qv:WA@URBAN#2 y1u=gap:WA@URBAN#2 x1r=qv:WA@URBAN#1 y1r=gap:WA@URBAN#1",
            ["POVINEQ_gpovsev"] = "p:WA div_x=1 div_y=1 x1t=qv:WA y1t=gap2:WA x1u=qv:WA@URBAN#2 y1u=gap2:WA@URBAN#2 x1r=qv:WA@URBAN#1 y1r=gap2:WA@URBAN#1",
            ["RBF_GRQNA"] = "s:NDCTRS:DATAYEAR:DATAMONTH/3 mean",
            ["RBF_GRQNC"] = "s:NDCTRS:DATAYEAR:DATAMONTH/3 base",
            ["RBF_GRQND"] = "s:NDCTRS:DATAYEAR:DATAMONTH/3 prev",
            ["RBF_GRQNE"] = "s:NDCTRS:DATAYEAR:DATAMONTH/3 prev band=10",
            ["RBF_GRQNF"] = "s:NDCTRS:DATAYEAR:DATAMONTH/3 cover",
            ["RBF_GRQNG"] = "s:NDCTRS:DATAYEAR:DATAMONTH/3 mean",
            ["RBF_GRQLA"] = "s:SCORE_TECH,SCORE_SUBJ,SCORE_QTOTAL:QDATAYEAR:QDATAQTR/1 mean",
            ["RBF_GRQLC"] = "s:SCORE_TECH,SCORE_SUBJ,SCORE_QTOTAL:QDATAYEAR:QDATAQTR/1 base",
            ["RBF_GRQLD"] = "s:SCORE_TECH,SCORE_SUBJ,SCORE_QTOTAL:QDATAYEAR:QDATAQTR/1 prev",
            ["RBF_GRQLE"] = "s:SCORE_TECH,SCORE_SUBJ,SCORE_QTOTAL:QDATAYEAR:QDATAQTR/1 prev band=10",
            ["RBF_GRQLFA"] = "s:SCORE_TECH:QDATAYEAR:QDATAQTR/1 cover",
            ["RBF_GRQLFB"] = "s:SCORE_SUBJ:QDATAYEAR:QDATAQTR/1 cover",
            ["RBF_GRQLFC"] = "s:SCORE_QTOTAL:QDATAYEAR:QDATAQTR/1 cover",
            ["RBF_GRQLGA"] = "s:TECH:QDATAYEAR:QDATAQTR/1 mean",
            ["RBF_GRQLGB"] = "s:SUBJ:QDATAYEAR:QDATAQTR/1 mean",
            ["RBF_GRPAYA"] = "s:PAYTOTAL,PAYQUANT,PAYQUALITY,PAYEQUITY:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYS"] = "s:PAYQUANT:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYF"] = "s:PAYTOTAL,PAYQUANT,PAYQUALITY,PAYEQUITY:PDATAYEAR:PDATAPER/3 cover",
            ["RBF_GRPAYDA1"] = "s:PAYTOTAL,PAYQUANT,PAYQUALITY,PAYEQUITY:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYDA2"] = "s:PAYTOTAL,PAYQUANT,PAYQUALITY,PAYEQUITY:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYDA3"] = "s:PAYTOTAL,PAYQUANT,PAYQUALITY,PAYEQUITY:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYDA4"] = "s:PAYQUANT:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYDA5"] = "s:PAYTOTAL:PDATAYEAR:PDATAPER/3 mean",
            ["RBF_GRPAYDF"] = "s:PAYQUANT:PDATAYEAR:PDATAPER/3 cover",
            ["SP_graph1"] = "b:LBFT:WELAGG curves",
            ["SP_graph2"] = "b:LBFT:WELAGG overlaps",
            ["SP_graph3"] = "v:LBFT lbl1=lbl val1=cut:WELAGG:PLINE",
        };

        private void WriteGraphData(string section)
        {
            string spec;
            if (!Graphs.TryGetValue(section, out spec)) return;
            string[] words = spec.Split(' ');
            if (words[0].StartsWith("s:", StringComparison.Ordinal))
            {
                WriteSeries(section, words);
                return;
            }
            if (words[0].StartsWith("b:", StringComparison.Ordinal))
            {
                WritePrograms(section, words);
                return;
            }
            int w = words[0] == "y" || words[0] == "c" ? 1 : 0;
            string[] frame = words[w].Split(':');
            string by = Variables(frame[1]).FirstOrDefault();
            Container data = by != null ? Holding(by, frame[1]) : null;
            Container later = null;
            if (words[0] == "c")
            {
                data = Period("CHNG1", by);
                later = Period("CHNG2", by);
                if (later == null) return;
            }
            if (data == null) return;
            var rows = new Rows(this, data, frame[0], frame[1]);
            Rows rows2 = later != null ? new Rows(this, later, frame[0], frame[1]) : null;

            var graph = new Container();
            for (int r = 0; r < rows.Codes.Count; r++) graph.AddRow();
            foreach (string word in words.Skip(w + 1))
            {
                Match k = Regex.Match(word, @"@(\w+)#\{k\}");
                int repeat = k.Success ? rows.Categories(k.Groups[1].Value).Count : 1;
                for (int i = 1; i <= repeat; i++)
                {
                    string[] column = word.Replace("{k}", i.ToString(CultureInfo.InvariantCulture)).Split(new[] { '=' }, 2);
                    string label;
                    object[] values = rows.Evaluate(column[1], out label);
                    if (rows2 != null && column[1].Contains(":"))
                        values = values.Zip(rows2.Evaluate(column[1], out label), (a, b) => (object)((double)a < Missing && (double)b < Missing && (double)a != 0 ? 100 * ((double)b / (double)a - 1) : Missing)).ToArray();
                    if (column[0].EndsWith("?", StringComparison.Ordinal) && values.All(v => Missing.Equals(v))) continue;
                    column[0] = column[0].TrimEnd('?');
                    graph.AddVariable(values[0] is string ? VariableType.String : VariableType.Double, column[0]);
                    graph.SetVarLabel(column[0], label);
                    for (int r = 0; r < values.Length; r++) graph.SetValue(column[0], r, values[r]);
                }
            }
            ContainerFacade.Save(graph, Path.Combine(_work, section + (words[0] == "y" ? "_y1" : "") + ".dta"));
        }

        /// <summary>
        /// The facility grouping each GROUPAGG choice names (none: all facilities in one row).
        /// </summary>
        private static readonly Dictionary<string, string> SeriesGroups = new Dictionary<string, string>
        {
            ["REGN"] = "REGION", ["DIST"] = "DISTRICT", ["IEGR"] = "IEGROUP", ["PUBL"] = "FACPUB", ["URBN"] = "FACURB",
        };

        /// <summary>
        /// A series graph: one row (`over_lbl`) per facility group of the GROUPAGG choice, and
        /// `y_i_g` for indicator i and period g, labelled `indicator_year_Qn`. Indicators are the
        /// inputs named (a grid input gives each row's variable and label); periods are the years
        /// and sub-periods (PERIOD divided by d, rounded up) of the indicators' dataset. STAT is
        /// `mean`, `base` or `prev` (percent change of the mean to the first or the previous
        /// period) or `cover` (percent of values above zero); `band=B` adds rows at +B and -B.
        /// </summary>
        private void WriteSeries(string section, string[] words)
        {
            string[] f = words[0].Split(':');
            string[] sub = f[3].Split('/');
            var indicators = new List<string[]>();
            foreach (string input in f[1].Split(','))
            {
                foreach (string[] cells in Grid(input) ?? Variables(input).Select(v => new[] { v }).ToArray())
                    if (cells[0].Length > 0) indicators.Add(new[] { cells[0], input, cells.Length > 1 && cells[1].Length > 0 ? cells[1] : cells[0] });
            }
            string year = Variables(f[2]).FirstOrDefault(), period = Variables(sub[0]).FirstOrDefault();
            Container data = indicators.Count > 0 ? Holding(indicators[0][0], indicators[0][1]) : null;
            if (data == null || year == null || period == null || !data.DoesVarExist(year) || !data.DoesVarExist(period)) return;
            indicators.RemoveAll(i => !data.DoesVarExist(i[0]) || data.GetVarType(i[0]) == VariableType.String);
            double d = double.Parse(sub[1], CultureInfo.InvariantCulture);

            string groupInput;
            SeriesGroups.TryGetValue(_job.ReadValue("INPUTS", "GROUPAGG", string.Empty), out groupInput);
            string by = groupInput != null ? Variables(groupInput).FirstOrDefault() : null;
            Container byData = by != null ? Holding(by, groupInput) : null;
            Func<int, double> group = byData != null ? Grouping(data, by, byData) : null;
            var groups = new SortedDictionary<double, string>();
            for (int i = 0; group != null && i < byData.Count; i++)
            {
                double g = byData.GetValueAsNumeric(by, i);
                if (g < Missing) groups[g] = string.IsNullOrEmpty(byData.GetValueLabelsName(by)) ? Number(g) : byData.GetValueAsString(by, i);
            }
            if (group == null) groups[0] = "Total";
            var periods = new SortedSet<Tuple<double, double>>();
            Func<int, Tuple<double, double>> when = i => Tuple.Create(data.GetValueAsNumeric(year, i), Math.Ceiling(data.GetValueAsNumeric(period, i) / d));
            for (int i = 0; i < data.Count; i++)
                if (when(i).Item1 < Missing && data.GetValueAsNumeric(period, i) < Missing) periods.Add(when(i));

            string stat = words[1];
            double band = words.Length > 2 ? double.Parse(words[2].Substring(5), CultureInfo.InvariantCulture) : 0;
            var graph = new Container();
            var codes = groups.Keys.ToList();
            for (int r = 0; r < codes.Count + (band > 0 ? 2 : 0); r++) graph.AddRow();
            graph.AddVariable(VariableType.String, "over_lbl");
            for (int r = 0; r < codes.Count; r++) graph.SetValue("over_lbl", r, groups[codes[r]]);
            if (band > 0)
            {
                graph.SetValue("over_lbl", codes.Count, "+" + Number(band) + "%");
                graph.SetValue("over_lbl", codes.Count + 1, "-" + Number(band) + "%");
            }
            for (int k = 0; k < indicators.Count; k++)
            {
                var means = new double[codes.Count, periods.Count];
                int g = 0;
                foreach (var p in periods)
                {
                    string name = string.Format(CultureInfo.InvariantCulture, "y_{0}_{1}", k + 1, g + 1);
                    graph.AddVariable(VariableType.Double, name);
                    graph.SetVarLabel(name, indicators[k][2].Replace('_', ' ') + "_" + Number(p.Item1) + "_Q" + Number(p.Item2));
                    for (int r = 0; r < codes.Count; r++)
                    {
                        double[] v = Enumerable.Range(0, data.Count).Where(i => (group == null || group(i) == codes[r]) && when(i).Equals(p))
                            .Select(i => data.GetValueAsNumeric(indicators[k][0], i)).Where(x => x < Missing).ToArray();
                        means[r, g] = v.Length > 0 ? v.Average() : Missing;
                        double previous = stat == "base" ? means[r, 0] : g > 0 ? means[r, g - 1] : Missing;
                        graph.SetValue(name, r, stat == "mean" ? means[r, g]
                            : stat == "cover" ? (v.Length > 0 ? 100.0 * v.Count(x => x > 0) / v.Length : Missing)
                            : previous < Missing && means[r, g] < Missing && previous != 0 ? 100 * (means[r, g] / previous - 1) : Missing);
                    }
                    if (band > 0)
                    {
                        graph.SetValue(name, codes.Count, band);
                        graph.SetValue(name, codes.Count + 1, -band);
                    }
                    g++;
                }
            }
            ContainerFacade.Save(graph, Path.Combine(_work, section + ".dta"));
        }

        /// <summary>
        /// A programme graph `b:GRID:WELFARE curves|overlaps` (sp). Each GRID row names a programme's
        /// kind (its first cell, an item ending in SI, LM or SA: social insurance, labour market,
        /// social assistance) and its benefit variable (its second cell), read in the dataset holding
        /// WELFARE with a missing value as no benefit. `curves`: `p` (0, .01, .., 1), `wa` (WELFARE's
        /// concentration curve) and the benefits' concentration curves in the order of WELFARE:
        /// `y<i>t` for each kind present (its programmes' benefits added up, labelled by the
        /// Grapher's string ZZZALL_<kind>) and `y<i><kind>` for each programme of that kind
        /// (labelled by its variable). `overlaps`: `shares`, the percent of rows covered by SI only,
        /// LM only, SA only, SI and LM, SI and SA, LM and SA, all three, and none; a row is covered by
        /// a kind when one of its programmes pays the row a benefit above zero.
        /// </summary>
        private void WritePrograms(string section, string[] words)
        {
            string[] f = words[0].Split(':');
            string welfare = Variables(f[2]).FirstOrDefault();
            Container data = welfare != null ? Holding(welfare, f[2]) : null;
            if (data == null) return;
            string[] kinds = { "SI", "LM", "SA" };
            Func<string[], string> kindOf = cells => kinds.FirstOrDefault(k => cells[0].EndsWith(k, StringComparison.Ordinal));
            string[][] programs = (Grid(f[1]) ?? new string[0][]).Where(c => c.Length > 1 && kindOf(c) != null && data.DoesVarExist(c[1])
                && data.GetVarType(c[1]) != VariableType.String).ToArray();
            Func<string, int, double> paid = (v, i) => data.GetValueAsNumeric(v, i) < Missing ? data.GetValueAsNumeric(v, i) : 0;
            Func<string, string> label = v => string.IsNullOrEmpty(data.GetVarLabel(v)) ? v : data.GetVarLabel(v);

            var graph = new Container();
            Action<string, string, double[]> add = (name, text, values) =>
            {
                while (graph.Count < values.Length) graph.AddRow();
                graph.AddVariable(VariableType.Double, name);
                graph.SetVarLabel(name, text);
                for (int r = 0; r < values.Length; r++) graph.SetValue(name, r, values[r]);
            };
            if (words[1] == "curves")
            {
                int[] order = Enumerable.Range(0, data.Count).Where(i => data.GetValueAsNumeric(welfare, i) < Missing)
                    .OrderBy(i => data.GetValueAsNumeric(welfare, i)).ToArray();
                Func<Func<int, double>, double[]> curve = v =>
                {
                    double all = order.Sum(v);
                    return Enumerable.Range(0, 101).Select(j => all != 0 ? order.Take((int)Math.Round(j / 100.0 * order.Length)).Sum(v) / all : Missing).ToArray();
                };
                add("p", "p", Enumerable.Range(0, 101).Select(j => j / 100.0).ToArray());
                add("wa", label(welfare), curve(i => data.GetValueAsNumeric(welfare, i)));
                int total = 0;
                foreach (string k in kinds)
                {
                    string[] benefits = programs.Where(c => kindOf(c) == k).Select(c => c[1]).ToArray();
                    if (benefits.Length == 0) continue;
                    add("y" + ++total + "t", "ZZZALL_" + k, curve(i => benefits.Sum(v => paid(v, i))));
                    int n = 0;
                    foreach (string v in benefits) add("y" + ++n + k.ToLowerInvariant(), label(v), curve(i => paid(v, i)));
                }
            }
            else
            {
                // The region of each set of kinds covering a row (SI 1, LM 2, SA 4), in the order above.
                int[] region = { 7, 0, 1, 3, 2, 4, 5, 6 };
                var count = new double[8];
                for (int i = 0; i < data.Count; i++)
                    count[region[Enumerable.Range(0, kinds.Length).Where(k => programs.Any(c => kindOf(c) == kinds[k] && paid(c[1], i) > 0)).Sum(k => 1 << k)]]++;
                add("shares", "Percent of rows", count.Select(c => data.Count > 0 ? 100 * c / data.Count : Missing).ToArray());
            }
            ContainerFacade.Save(graph, Path.Combine(_work, section + ".dta"));
        }

        /// <summary>
        /// The dataset of the job's file item that CHNG1 or CHNG2 names, if it holds the variable.
        /// </summary>
        private Container Period(string key, string variable)
        {
            int k;
            var files = _data.Where(d => d.Key.Length == 0).ToList();
            return int.TryParse(_job.ReadValue("INPUTS", key, string.Empty), out k) && k >= 1 && k <= files.Count && files[k - 1].Value.DoesVarExist(variable)
                ? files[k - 1].Value : null;
        }

        private class Rows
        {
            private readonly DataWork _job;
            private readonly Container _data;
            private readonly string _kind;
            private readonly string _input;
            private readonly double[] _x;
            private readonly List<int>[] _members;
            public readonly List<double> Codes = new List<double>();
            private readonly List<string> _labels = new List<string>();

            public Rows(DataWork job, Container data, string kind, string input)
            {
                _job = job;
                _data = data;
                _kind = kind;
                _input = input;
                _x = Values(input);
                int[] valid = Enumerable.Range(0, data.Count).Where(i => _x[i] < Missing || kind == "v").OrderBy(i => _x[i]).ToArray();
                if (kind == "p" || kind == "e")
                    for (int j = 0; j <= 100; j++) Add(kind == "p" ? j / 100.0 : j / 10.0 - 5, null);
                else if (kind == "g")
                    foreach (var c in Categories(input)) Add(c.Key, c.Value);
                else if (kind == "t")
                    Add(1, "Total");
                else if (kind == "v")
                    foreach (string v in _job.Variables(input)) Add(Codes.Count + 1, Label(v));
                int n = kind.StartsWith("q") ? int.Parse(kind.Substring(1), CultureInfo.InvariantCulture) : 0;
                for (int j = 1; j <= n; j++) Add(j, "Q" + j);
                Func<int, double> age = i => Math.Floor(_x[i] / 5) * 5 + 5;
                if (kind == "a")
                    foreach (double a in new SortedSet<double>(valid.Select(age))) Add(a, (a - 5) + "-" + (a - 1));
                _members = Codes.Select(c => new List<int>()).ToArray();
                for (int r = 0; r < valid.Length && kind != "p"; r++)
                    _members[kind == "g" ? Codes.IndexOf(_x[valid[r]]) : kind == "a" ? Codes.IndexOf(age(valid[r])) : kind == "t" || kind == "v" ? 0 : r * n / valid.Length].Add(valid[r]);
                for (int r = 1; r < Codes.Count && kind == "v"; r++) _members[r] = _members[0];
            }

            private void Add(double code, string label)
            {
                Codes.Add(code);
                _labels.Add(label ?? Number(code));
            }

            /// <summary>
            /// The input's variable in the rows' dataset (a grid input's variables added up), missing
            /// where absent.
            /// </summary>
            private double[] Values(string input)
            {
                return Sum(_job.Grid(input) != null ? _job.Variables(input) : _job.Variables(input).Take(1));
            }

            private double[] Sum(IEnumerable<string> names)
            {
                string[] found = names.Where(v => _data.DoesVarExist(v) && _data.GetVarType(v) != VariableType.String).ToArray();
                return Enumerable.Range(0, _data.Count).Select(i => found.Select(v => _data.GetValueAsNumeric(v, i)).Where(x => x < Missing)
                    .DefaultIfEmpty(Missing).Aggregate((a, b) => a + b)).ToArray();
            }

            private string VarLabel(string input)
            {
                string[] v = _job.Grid(input) != null ? _job.Variables(input) : new[] { _job.Variables(input).FirstOrDefault() ?? input };
                return v.Length > 0 ? string.Join(" + ", v.Select(Label).ToArray()) : input;
            }

            private string Label(string variable)
            {
                return _data.DoesVarExist(variable) && !string.IsNullOrEmpty(_data.GetVarLabel(variable)) ? _data.GetVarLabel(variable) : variable;
            }

            /// <summary>
            /// The input's values in order, with their value labels (else the number).
            /// </summary>
            public List<KeyValuePair<double, string>> Categories(string input)
            {
                string v = _job.Variables(input).FirstOrDefault();
                double[] x = Values(input);
                var found = new SortedDictionary<double, string>();
                for (int i = 0; i < x.Length; i++)
                    if (x[i] < Missing && !found.ContainsKey(x[i]))
                        found[x[i]] = string.IsNullOrEmpty(_data.GetValueLabelsName(v)) ? Number(x[i]) : _data.GetValueAsString(v, i);
                return found.ToList();
            }

            public object[] Evaluate(string expression, out string label)
            {
                string[] factor = expression.Split('*');
                string[] conditions = factor[0].Split('@');
                string[] head = conditions[0].Split(':');
                string kind = head[0];
                label = VarLabel(head.Length > 1 ? head[1] : _input);
                var said = new List<string>();
                var keep = new List<bool[]>();
                foreach (string c in conditions.Skip(1))
                {
                    string[] less = c.Split('<');
                    string[] cat = c.Split('#');
                    bool[] pass = new bool[_data.Count];
                    if (less.Length == 2)
                    {
                        double[] a = Values(less[0]), b = Values(less[1]);
                        for (int i = 0; i < pass.Length; i++) pass[i] = a[i] < Missing && b[i] < Missing && a[i] < b[i];
                        said.Add(VarLabel(less[0]) + " < " + VarLabel(less[1]));
                    }
                    else
                    {
                        var cats = Categories(cat[0]);
                        int k = int.Parse(cat[1], CultureInfo.InvariantCulture);
                        double[] x = Values(cat[0]);
                        if (k > cats.Count) return Codes.Select(r => (object)Missing).ToArray();
                        for (int i = 0; i < pass.Length; i++) pass[i] = x[i] == cats[k - 1].Key;
                        said.Add(VarLabel(cat[0]) + "=" + cats[k - 1].Value);
                    }
                    keep.Add(pass);
                }
                if (said.Count > 0) label = head.Length > 1 ? label + " (" + string.Join(", ", said.ToArray()) + ")" : string.Join(", ", said.ToArray());
                double scale = factor.Length > 1 ? double.Parse(factor[1], CultureInfo.InvariantCulture) : 1;
                double[] y = head.Length > 1 ? Values(head[1]) : null;
                Func<int, bool> all = i => keep.All(m => m[i]);
                Func<int, bool> prior = i => keep.Take(keep.Count - 1).All(m => m[i]);
                double[] z = (_kind != "p" && _kind != "e") || y == null ? null : Enumerable.Range(0, _x.Length)
                    .Where(i => _x[i] < Missing && y[i] < Missing && all(i)).OrderBy(i => _x[i]).Select(i => y[i]).ToArray();
                double mu = z != null && z.Length > 0 ? z.Average() : 0;
                // The bandwidth is 1.06 times the standard deviation (divided by n, not n − 1)
                // times n^−0.2, and it is used with the normal kernel below. Stata's kdensity by
                // default uses the Epanechnikov kernel with width 0.9 × min(sd, IQR/1.349) ×
                // n^−0.2, so its densities differ from these.
                double h = z != null && z.Length > 0 ? 1.06 * Math.Sqrt(z.Average(v => (v - mu) * (v - mu))) * Math.Pow(z.Length, -0.2) : 0;
                var result = new object[Codes.Count];
                double constant;
                for (int r = 0; r < Codes.Count; r++)
                {
                    List<int> inRow = _members[r];
                    double value = Missing;
                    if (kind == "lbl") result[r] = _labels[r];
                    else if (kind == "name") result[r] = VarLabel(_input);
                    else if (kind == "p" || kind == "code") value = Codes[r];
                    else if (kind == "cnt") value = inRow.Count(all);
                    else if (kind == "cut")
                    {
                        double[] line = Values(head[2]), benefit = Sum(new[] { _job.Variables(_input)[r] });
                        int[] valid = inRow.Where(i => y[i] < Missing && line[i] < Missing).ToArray();
                        value = valid.Length > 0 ? 100.0 * valid.Count(i => y[i] - (benefit[i] < Missing ? benefit[i] : 0) < line[i] && y[i] >= line[i]) / valid.Length : Missing;
                    }
                    else if (kind == "share")
                    {
                        double part = inRow.Count(all), whole = keep.Count > 0 ? inRow.Count(prior) : _members.Sum(g => g.Count);
                        value = whole > 0 ? 100 * part / whole : Missing;
                    }
                    else if (kind == "mean")
                    {
                        double[] mean = inRow.Where(all).Select(i => y[i]).Where(v => v < Missing).ToArray();
                        value = mean.Length > 0 ? mean.Average() : Missing;
                    }
                    else if (z != null && z.Length > 0)
                    {
                        // Row r's percentile p is read as the round(p × n)-th smallest value, kept
                        // within 1..n, so n = 4 and p = .5 give the 2nd. The median below is
                        // likewise the lower middle value for an even count: 1, 2, 3, 4 gives 2.
                        // Stata's summarize, detail and _pctile instead average the two
                        // neighbouring values when n × p is a whole number, which gives 2.5 here.
                        int m = (int)Math.Round(Codes[r] * z.Length);
                        double at = z[Math.Min(z.Length, Math.Max(1, m)) - 1];
                        if (kind == "qv") value = at;
                        else if (kind == "med") value = z[(z.Length - 1) / 2];
                        else if (kind == "gap" || kind == "gap2") value = z.Average(v => Math.Pow(Math.Max(at - v, 0), kind == "gap" ? 1 : 2));
                        else if (kind == "kd" && h > 0) value = z.Average(v => Math.Exp(-(at - v) * (at - v) / (2 * h * h))) / (h * Math.Sqrt(2 * Math.PI));
                        else if (kind == "conc" || kind == "gl") value = z.Take(m).Sum() / (kind == "gl" ? z.Length : z.Sum());
                        else if ((kind == "gm" || kind == "sgm") && z.Any(v => v > 0))
                        {
                            double a = Codes[r];
                            double[] pos = z.Where(v => v > 0).ToArray();
                            value = Math.Abs(a) < 1e-9 ? Math.Exp(pos.Average(v => Math.Log(v))) : Math.Pow(pos.Average(v => Math.Pow(v, a)), 1 / a);
                            if (kind == "sgm") value /= pos.Average();
                        }
                    }
                    else if (double.TryParse(kind, NumberStyles.Float, CultureInfo.InvariantCulture, out constant)) value = constant;
                    if (result[r] == null) result[r] = value < Missing ? value * scale : value;
                }
                return result;
            }
        }
    }
}
