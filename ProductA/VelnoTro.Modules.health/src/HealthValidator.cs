/*
 * Decides whether a named output table can be built, returning a Boolean combination of Val checks
 * on input keys for that table. Names are tested one after another, and the first match returns
 * its condition. Most tables share a core of DATAFILE, HHID and WA, plus either HEALTHOUTCOME or
 * HEALTHUTIL. The F1–F15 tables instead pair DATAFILE with their own CUST keys. custom_table
 * reuses the F1–F15 branches by calling this method again, and any unlisted name goes to the base
 * TablesValidator.
 */
using System;
using ValidationBuilder;

namespace VelnoTro.Modules.Health{
public class HealthValidator:TablesValidator{

/// <summary>
/// Matching uses == on strings, which is exact and case-sensitive, so "f1" is not "F1". A null name
/// matches no branch and goes to the base call.
/// </summary>
public override Boolean IsTableFeasible(String tableName){
if(tableName=="stats"){
// stats depends on the DATAFILE key alone.
return Val("DATAFILE") && Val("DATAFILE");}
if(tableName=="thhcharo"){
// Needs the four core outcome keys plus at least one grouping key. For example, if URBAN is false
// and REGION is true, the table is still feasible.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("URBAN") || Val("REGION") || Val("CUSTOMHH")));}
if(tableName=="tindcharo"){
// Same as thhcharo, but the grouping alternatives are the individual-level keys GENDER, AGE,
// EDUCAT and STATUS.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("GENDER") || Val("AGE") || Val("EDUCAT") || Val("STATUS")));}
if(tableName=="thhcharu"){
// Mirrors thhcharo, with HEALTHUTIL in place of HEALTHOUTCOME.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("URBAN") || Val("REGION") || Val("CUSTOMHH")));}
if(tableName=="tindcharu"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("GENDER") || Val("AGE") || Val("EDUCAT") || Val("STATUS")));}
if(tableName=="t_hh1"){
// Needs only DATAFILE, HHID, WA and HEALTHOUTCOME, with no grouping or extra variable keys.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME"));}
if(tableName=="t_hh11"){
// Both keys of the X pair must hold. There is no Z-pair alternative here.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="t_hh12"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="t_hh2"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL"));}
if(tableName=="t_hh21"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
if(tableName=="t_hh22"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
if(tableName=="t141"){
// Keys containing a dot, such as "LBIA.UVAR", are passed to Val as one literal string.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.UVAR"));}
if(tableName=="t143"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.UFEE"));}
if(tableName=="tstdsia"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.UFEE"));}
if(tableName=="tpropcst"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.UFEE"));}
if(tableName=="tlnrcst"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.SOME_LIST"));}
if(tableName=="t15a"){
// && binds tighter than ||, so the inner group reads (OUTXVAR and OUTXUSED) or (OUTZVAR and
// OUTZUSED). If OUTXUSED is false but both Z keys are true, the table is still feasible.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED") || Val("OUTZVAR") && Val("OUTZUSED")));}
if(tableName=="t15b"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED") || Val("OUTZVAR") && Val("OUTZUSED")));}
if(tableName=="tdecoutma"){
// The decomposition and concentration tables accept only the X pair, so a Z-only setup makes them
// infeasible.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="tdecoutmb"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="tcidecout"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="tdecoutea"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="tdecouteb"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED")));}
if(tableName=="t151a"){
// Utilization counterpart of t15a, using the UTILX or UTILZ pair.
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED") || Val("UTILZVAR") && Val("UTILZUSED")));}
if(tableName=="t151b"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED") || Val("UTILZVAR") && Val("UTILZUSED")));}
if(tableName=="tdecutlma"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
if(tableName=="tdecutlmb"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
if(tableName=="tcidecutl"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
if(tableName=="tdecutlea"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
if(tableName=="tdecutleb"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED")));}
// Each g-prefixed name repeats the condition of a t-prefixed table. gcout matches t_hh1, gcutil
// matches t_hh2, and g15a matches t15a.
if(tableName=="gcout"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME"));}
if(tableName=="gcutil"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL"));}
if(tableName=="gstdsia"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.UFEE"));}
if(tableName=="gpropcst"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.UFEE"));}
if(tableName=="glnrcst"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("LBIA.SOME_LIST"));}
if(tableName=="g15a"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED") || Val("OUTZVAR") && Val("OUTZUSED")));}
if(tableName=="g15b"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHOUTCOME") && (Val("OUTXVAR") && Val("OUTXUSED") || Val("OUTZVAR") && Val("OUTZUSED")));}
if(tableName=="g151a"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED") || Val("UTILZVAR") && Val("UTILZUSED")));}
if(tableName=="g151b"){
return Val("DATAFILE") && (Val("HHID") && Val("WA") && Val("HEALTHUTIL") && (Val("UTILXVAR") && Val("UTILXUSED") || Val("UTILZVAR") && Val("UTILZUSED")));}
// None of F1–F15 needs HHID. Each pairs its own CUST key with companion keys, here CUSTOUT.
if(tableName=="F1"){
return Val("DATAFILE") && (Val("CUSTMEAN") && Val("CUSTOUT"));}
if(tableName=="F2"){
return Val("DATAFILE") && (Val("CUSTMEDIAN") && Val("CUSTOUT"));}
if(tableName=="F3"){
return Val("DATAFILE") && (Val("CUSTTOTAL") && Val("CUSTOUT"));}
if(tableName=="F4"){
// Ratio needs two output keys, CUSTOUT and CUSTOUT2, as F14 does.
return Val("DATAFILE") && (Val("CUSTRATIO") && Val("CUSTOUT") && Val("CUSTOUT2"));}
if(tableName=="F5"){
return Val("DATAFILE") && (Val("CUSTROWPROP") && Val("CUSTCOL"));}
if(tableName=="F6"){
return Val("DATAFILE") && (Val("CUSTCOLPROP") && Val("CUSTROW"));}
if(tableName=="F7"){
return Val("DATAFILE") && (Val("CUSTROWDIST") && Val("CUSTCOL") && Val("CUSTOUT"));}
if(tableName=="F8"){
return Val("DATAFILE") && (Val("CUSTCOLDIST") && Val("CUSTROW") && Val("CUSTOUT"));}
if(tableName=="F9"){
// F9–F11 need WA and PLINE rather than CUSTOUT.
return Val("DATAFILE") && (Val("CUSTP0") && Val("WA") && Val("PLINE"));}
if(tableName=="F10"){
return Val("DATAFILE") && (Val("CUSTP1") && Val("WA") && Val("PLINE"));}
if(tableName=="F11"){
return Val("DATAFILE") && (Val("CUSTP2") && Val("WA") && Val("PLINE"));}
if(tableName=="F12"){
return Val("DATAFILE") && (Val("CUSTGINI") && Val("CUSTOUT"));}
if(tableName=="F13"){
return Val("DATAFILE") && (Val("CUSTTHEIL") && Val("CUSTOUT"));}
if(tableName=="F14"){
return Val("DATAFILE") && (Val("CUSTCONCENTR") && Val("CUSTOUT") && Val("CUSTOUT2"));}
if(tableName=="F15"){
// F15 is the only branch that checks WEIGHTS.
return Val("DATAFILE") && (Val("CUSTCOUNTW") && Val("WEIGHTS"));}
if(tableName=="custom_table"){
// Needs CUSTOMT. If ISSTATA is false, the parenthesized group is true without evaluating any F
// branch. If ISSTATA is true, the F1–F15 branches are tried in order and evaluation stops at the
// first feasible one. The recursion ends because none of the F branches calls IsTableFeasible.
return Val("DATAFILE") && (Val("CUSTOMT") && (!Val("ISSTATA") || IsTableFeasible("F1") || IsTableFeasible("F2") || IsTableFeasible("F3") || IsTableFeasible("F4") || IsTableFeasible("F5") || IsTableFeasible("F6") || IsTableFeasible("F7") || IsTableFeasible("F8") || IsTableFeasible("F9") || IsTableFeasible("F10") || IsTableFeasible("F11") || IsTableFeasible("F12") || IsTableFeasible("F13") || IsTableFeasible("F14") || IsTableFeasible("F15")));}
// Any name not matched above gets whatever result TablesValidator gives for it.
return base.IsTableFeasible(tableName);
}}}
