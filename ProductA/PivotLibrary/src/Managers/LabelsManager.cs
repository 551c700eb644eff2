/*
 * Turns coded label strings into display text for pivot headers. Strings starting with FFF are
 * looked up in the field table, and ZZZ strings are resolved by TEXT.GetString under the module
 * tag. VVV strings name message templates in the substrings table, whose "#key" placeholders are
 * filled with the decoded parameter values. The constructor expands each VVV section into a cache
 * before any lookup is made. Decode, GetLabel and GetVarLabel all use that cache and the same
 * prefix rules, and DecodeHeader combines them to build a HeaderLabel for one header pair.
 */
using System;
using System.Collections.Generic;
using VelnoTro.Local;
using Out.Editable;

namespace PivotLibrary.Managers
{
    public class LabelsManager:  ILocalizerV
    {
        /// <summary>
        /// Sentinel for a missing variable label, so GetVarLabel can tell an absent entry from a
        /// stored label.
        /// </summary>
        private const string ImpossibleValue = "#IMPOSSIBLE#";
        private readonly Dictionary<string, string> _varLabels;
        private readonly Dictionary<string, string> _varSubstitutions;
        /// <summary>
        /// Keyed by VariableValue, whose Equals compares the variable and the normalised value
        /// rather than the reference.
        /// </summary>
        private readonly Dictionary<VariableValue, string> _varValueLabels;
        private readonly Dictionary<string, string> _fff;
        private readonly string _moduleTag;
        private readonly Dictionary<string, Dictionary<string, string>> _substrings;
        /// <summary>
        /// Cache of expanded VVV templates. It is keyed both by section name and by any VVV
        /// parameter value decoded while the constructor runs, and only the constructor adds to it.
        /// </summary>
        private readonly Dictionary<string, string> _vvv = new Dictionary<string, string>();

        public LabelsManager(Dictionary<VariableValue, string> varValueLabels, Dictionary<string, string> zzz, Dictionary<string, string> fff, Dictionary<string, Dictionary<string, string>> substrings, Dictionary<string, string> varSubstitutions, Dictionary<string, string> varLabels, string moduleTag)
        {
            _moduleTag = moduleTag;
            _varValueLabels=varValueLabels;
            _fff = fff;
            _varSubstitutions = varSubstitutions;
            _substrings = substrings;
            _varLabels = varLabels;

            // Sections are expanded in dictionary enumeration order. A parameter naming a VVV
            // section that has not been cached yet goes through Decode, which misses _vvv and
            // expands that section from its template directly.
            foreach (var p in _substrings)
                if(p.Key.StartsWith("VVV"))
                {
                    string header = p.Key;
                    if(!_vvv.ContainsKey(header))
                    {
                        // The template text is localised only when it is itself a ZZZ code;
                        // otherwise it is used as literal text.
                        string ss2 = _substrings[header]["message"];
                        if(ss2.StartsWith("ZZZ"))
                            ss2 = LocalizeString(ss2);
                        foreach (var pp in _substrings[header])
                        {
                            var key = pp.Key;
                            // The "message" entry is the template itself, not a parameter.
                            if(key=="message")
                                continue;
                            var value = pp.Value;
                            if (IsLocalizable(value))
                            {
                                if (value.StartsWith("VVV")) //replaced by "Value from variable"
                                {
                                    if(_vvv.ContainsKey(value))
                                        value = _vvv[value];
                                    else
                                    {
                                        // The decoded parameter is cached under its VVV code, so
                                        // later sections that reuse the same reference don't
                                        // expand it again.
                                        var s2 = Decode(value);
                                        _vvv.Add(value,s2);
                                        value = s2;
                                    }
                                }
                                else // replaced by sentence
                                    value = Decode(value);
                            }
                            // Example: message "Total for #var" with parameter var = "FFFAGE"
                            // becomes "Total for " followed by the FFF label of FFFAGE.
                            ss2 = ss2.Replace("#" + key, value);
                        }
                        _vvv.Add(header, ss2);
                    }
                }
        }
        
        /// <summary>
        /// Returns the localised form by default.
        /// </summary>
        public string GetVarLabel(string varName)
        {
            return GetVarLabel(varName, true);
        }

        /// <summary>
        /// With isLocalized false, an unknown variable returns its own name and a known one returns
        /// its raw label code. With isLocalized true, an unknown variable returns an empty string
        /// and a known label goes through Decode.
        /// </summary>
        public string GetVarLabel(string varName, bool isLocalized)
        {
            var value = _varLabels.ContainsKey(varName) ? _varLabels[varName] : ImpossibleValue;
            if(!isLocalized)
                return value==ImpossibleValue ? varName :value;
            return value==ImpossibleValue? string.Empty : Decode(value);
        }

        public string GetLabel(string varName, string value, Settings.TableSettings tableSettings)
        {
            // "*" marks a total cell, which is labelled by localising the fixed ZZZTOTAL code.
            if (value == "*")
            {
                    value = "ZZZTOTAL";
                    return Decode(value);
            }
            // CPANEL and RPANEL values are keys into the table settings' column and row titles; an
            // unknown key gives an empty label rather than the raw value.
            if (varName == "CPANEL") //special case with column title
            {
                if(!tableSettings.ColumnTitle.ContainsKey(value))
                    return string.Empty;
                return Decode(tableSettings.ColumnTitle[value]);
            }
            if (varName == "RPANEL") //special case with row title
            {
                if(!tableSettings.RowTitle.ContainsKey(value))
                    return string.Empty;
                return Decode(tableSettings.RowTitle[value]);
            }
            // Variables listed under SUBST_VARS map to another variable name, and the label is
            // looked up for the pair (mapped variable, value). When no label exists, the raw value
            // is returned without decoding.
            if (_substrings.ContainsKey("SUBST_VARS") && _substrings["SUBST_VARS"].ContainsKey(varName))
            {
                // VariableValue strips a leading copy of the variable name, so variable "AGE" with
                // value "AGE_3" matches a label stored for ("AGE", "3").
                var vvalue = new VariableValue(_substrings["SUBST_VARS"][varName], value);
                if (!_varValueLabels.ContainsKey(vvalue))
                    return value;
                return Decode(_varValueLabels[vvalue]);
            }
            // Any other value is decoded directly, so plain text passes through unchanged.
            return Decode(value);
        }

        /// <summary>
        /// Dispatches on prefix. Uncoded strings return as they are, FFF and ZZZ go to their own
        /// lookups, and cached VVV expansions are returned from _vvv. Any other code with a
        /// "message" entry is expanded here, with the message always passed to LocalizeString. A
        /// VVV code with no template comes back unchanged.
        /// </summary>
        public string Decode(string value)
        {
            if(!IsLocalizable(value))
                return value;
            if (value.StartsWith("FFF"))
                return FieldLabel(value);
            if (value.StartsWith("ZZZ"))
                return LocalizeString(value);
            if (_vvv.ContainsKey(value))
                return _vvv[value];
            if(_substrings.ContainsKey(value)&&_substrings[value].ContainsKey("message"))
            {
                string ss = LocalizeString(_substrings[value]["message"]);
                foreach(var p in _substrings[value])
                {
                    string v = p.Value;
                    if(IsLocalizable(v))
                    {
                        if(_vvv.ContainsKey(v))// Should not occur if there are no forward references to variables.
                            v = _vvv[v];
                        else
                            v = Decode(v);
                    }
                    ss=ss.Replace("#"+p.Key, v);
                }
                return ss;
            }
            return value;
        }

        /// <summary>
        /// Only the FFF, ZZZ and VVV prefixes count as codes; anything else is literal text.
        /// </summary>
        private static bool IsLocalizable(string s)
        {
            return s.StartsWith("FFF") || s.StartsWith("ZZZ") || s.StartsWith("VVV");
        }

        private string FieldLabel(string value)
        {
            // An unknown FFF code returns the code itself.
            if(value.StartsWith("FFF")&&_fff.ContainsKey(value))
                return _fff[value];
            return value;
        }

        private string LocalizeString(string value)
        {
            // ZZZEMPTYSTRING is a reserved code for an empty result and is handled before the
            // resource lookup.
            if (value == "ZZZEMPTYSTRING")
                return "";
            return TEXT.GetString(value, _moduleTag);

        }

        /// <summary>
        /// Key type for value labels. The constructor strips a leading variable-name prefix and
        /// then trims spaces and underscores, so for variable "AGE" the values "AGE_ 3" and "3"
        /// make equal keys.
        /// </summary>
        public class VariableValue
        {
            private readonly string _variable;
            private readonly string _variableValue;
            public VariableValue(string variable, string variableValue)
            {
                _variable = variable;
                _variableValue = 
                    variableValue.StartsWith(variable) 
                        ? variableValue.Substring(variable.Length).Trim(' ', '_') 
                        : variableValue;
            }

            public override int GetHashCode()
            {
                // Equal pairs give equal concatenations, so the hash agrees with Equals. Different
                // pairs such as ("AB","C") and ("A","BC") share a hash, but Equals still tells
                // them apart.
                return (_variable + _variableValue).GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (obj is VariableValue)
                {
                    var v = (VariableValue) obj;
                    return _variable == v._variable && _variableValue == v._variableValue;
                }
                return false;
            }
        }


        /// <summary>
        /// LabelVar is used in preference to Var when it is set. The value is decoded and trimmed
        /// first. TOTAL_VALUE becomes "*" and the variable name gets a "|" suffix, so GetLabel
        /// returns the localised total text and the variable label is looked up under the suffixed
        /// name.
        /// </summary>
        internal Matrix.HeaderLabel DecodeHeader(Matrix.Pair header, Settings.TableSettings tableSettings)
        {
            var varName = string.IsNullOrEmpty(header.LabelVar) ? header.Var :  header.LabelVar;
            var varValue = header.Val;
            varValue = Decode(varValue).Trim();
            if (varValue=="TOTAL_VALUE")
            {
                varName+="|";
                varValue="*";
             }
            // When the variable has a substitution prefix and the value starts with it, every
            // occurrence of the prefix is removed and underscores are trimmed. For example, prefix
            // "R" and value "R_12" give "12". The header pair is then updated in place through
            // LabelVar and LabelVal, so the caller sees the stripped form.
            if (_varSubstitutions.ContainsKey(varName))
            {
                var ss = _varSubstitutions[varName];
                if (varValue.StartsWith(ss))
                {
                    varValue = varValue.Replace(ss, "").Trim('_');
                    header.LabelVar = varName;
                    header.LabelVal = varValue;
                }
            }
            var labelVarValue = GetLabel(varName, varValue, tableSettings).Trim();
            var labelVarName =  GetVarLabel(varName).Trim();
            // When the value got no label of its own and the variable has no label either, the
            // value is tried as a variable name. A header whose value is itself a variable code
            // then shows that variable's label.
            if (labelVarValue==varValue && string.IsNullOrEmpty(labelVarName))
            {
                var ss = GetVarLabel(varValue);
                if (!string.IsNullOrEmpty(ss))
                    labelVarValue = ss;
            }
           return new Matrix.HeaderLabel(varName, varValue, labelVarValue, labelVarName);
        }
    }
}
