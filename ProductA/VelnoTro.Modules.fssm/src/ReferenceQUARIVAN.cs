/*
 * Supplies fixed reference data from three static methods: a list of numbered country entries, a
 * space-separated string of six tags, and an array of six numbers. None of the methods reads input
 * or shared state, so they can be called in any order and as often as needed. Each call to
 * GetCountries or GetMulti builds a fresh collection, so a caller can change what it gets back
 * without affecting later calls. The parameterless constructor does nothing, and nothing in this
 * part of the partial class needs an instance.
 */
using System.Collections.Generic;

namespace VelnoTro.Modules.FSSM
{
    /// <summary>
    /// Provides QUARIVAN-prepared data
    /// </summary>
	partial class ReferenceQUARIVAN
    {
        #region Static members

        /// <summary>
        /// Builds the country list by adding one CodedCountry per line, 132 in all, each pairing an
        /// integer code with a display name. The list is ordered by name, not by code. Anyone who
        /// needs an entry for a given code has to search the list or build their own index.
        /// </summary>
        public static List<CodedCountry> GetCountries()
        {
            // A new list is created on every call rather than kept in a static field. One caller
            // can sort, filter or clear its copy without changing what the next caller receives.
            List<CodedCountry> countries = new List<CodedCountry>();
            // Codes follow no numeric pattern in this sequence: Afghanistan is 2, Armenia is 1 and
            // China is 351. Treat each number as an opaque key and keep the code and the name
            // together when you edit an entry.
            countries.Add(new CodedCountry(2, "Afghanistan"));
            countries.Add(new CodedCountry(4, "Algeria"));
            countries.Add(new CodedCountry(7, "Angola"));
            countries.Add(new CodedCountry(8, "Antigua and Barbuda"));
            countries.Add(new CodedCountry(9, "Argentina"));
            countries.Add(new CodedCountry(1, "Armenia"));
            countries.Add(new CodedCountry(52, "Azerbaijan"));
            countries.Add(new CodedCountry(16, "Bangladesh"));
            countries.Add(new CodedCountry(14, "Barbados"));
            countries.Add(new CodedCountry(23, "Belize"));
            countries.Add(new CodedCountry(53, "Benin"));
            countries.Add(new CodedCountry(19, "Bolivia (Plurinational State of)"));
            countries.Add(new CodedCountry(20, "Botswana"));
            countries.Add(new CodedCountry(21, "Brazil"));
            countries.Add(new CodedCountry(26, "Brunei Darussalam"));
            countries.Add(new CodedCountry(233, "Burkina Faso"));
            countries.Add(new CodedCountry(29, "Burundi"));
            countries.Add(new CodedCountry(35, "Cabo Verde"));
            countries.Add(new CodedCountry(115, "Cambodia"));
            countries.Add(new CodedCountry(32, "Cameroon"));
            countries.Add(new CodedCountry(37, "Central African Republic"));
            countries.Add(new CodedCountry(39, "Chad"));
            countries.Add(new CodedCountry(40, "Chile"));
            countries.Add(new CodedCountry(351, "China"));
            countries.Add(new CodedCountry(44, "Colombia"));
            countries.Add(new CodedCountry(46, "Congo"));
            countries.Add(new CodedCountry(48, "Costa Rica"));
            countries.Add(new CodedCountry(107, "Côte d'Ivoire"));
            countries.Add(new CodedCountry(49, "Cuba"));
            countries.Add(new CodedCountry(116, "Democratic People's Republic of Korea"));
            countries.Add(new CodedCountry(72, "Djibouti"));
            countries.Add(new CodedCountry(58, "Ecuador"));
            countries.Add(new CodedCountry(59, "Egypt"));
            countries.Add(new CodedCountry(60, "El Salvador"));
            countries.Add(new CodedCountry(178, "Eritrea"));
            countries.Add(new CodedCountry(238, "Ethiopia"));
            countries.Add(new CodedCountry(66, "Fiji"));
            countries.Add(new CodedCountry(70, "French Polynesia"));
            countries.Add(new CodedCountry(74, "Gabon"));
            countries.Add(new CodedCountry(73, "Georgia"));
            countries.Add(new CodedCountry(81, "Ghana"));
            countries.Add(new CodedCountry(86, "Grenada"));
            countries.Add(new CodedCountry(89, "Guatemala"));
            countries.Add(new CodedCountry(90, "Guinea"));
            countries.Add(new CodedCountry(175, "Guinea-Bissau"));
            countries.Add(new CodedCountry(91, "Guyana"));
            countries.Add(new CodedCountry(93, "Haiti"));
            countries.Add(new CodedCountry(95, "Honduras"));
            countries.Add(new CodedCountry(100, "India"));
            countries.Add(new CodedCountry(101, "Indonesia"));
            countries.Add(new CodedCountry(102, "Iran (Islamic Republic of)"));
            countries.Add(new CodedCountry(103, "Iraq"));
            countries.Add(new CodedCountry(109, "Jamaica"));
            countries.Add(new CodedCountry(112, "Jordan"));
            countries.Add(new CodedCountry(108, "Kazakhstan"));
            countries.Add(new CodedCountry(114, "Kenya"));
            countries.Add(new CodedCountry(83, "Kiribati"));
            countries.Add(new CodedCountry(118, "Kuwait"));
            countries.Add(new CodedCountry(113, "Kyrgyzstan"));
            countries.Add(new CodedCountry(121, "Lebanon"));
            countries.Add(new CodedCountry(122, "Lesotho"));
            countries.Add(new CodedCountry(123, "Liberia"));
            countries.Add(new CodedCountry(124, "Libya"));
            countries.Add(new CodedCountry(129, "Madagascar"));
            countries.Add(new CodedCountry(130, "Malawi"));
            countries.Add(new CodedCountry(131, "Malaysia"));
            countries.Add(new CodedCountry(132, "Maldives"));
            countries.Add(new CodedCountry(133, "Mali"));
            countries.Add(new CodedCountry(136, "Mauritania"));
            countries.Add(new CodedCountry(137, "Mauritius"));
            countries.Add(new CodedCountry(138, "Mexico"));
            countries.Add(new CodedCountry(141, "Mongolia"));
            countries.Add(new CodedCountry(143, "Morocco"));
            countries.Add(new CodedCountry(144, "Mozambique"));
            // Alphabetical placement follows the name string as written, which is why "Myanmar"
            // sits between Mozambique and Namibia even though its code, 28, is far from its
            // neighbours' codes 144 and 147.
            countries.Add(new CodedCountry(28, "Myanmar"));
            countries.Add(new CodedCountry(147, "Namibia"));
            countries.Add(new CodedCountry(149, "Nepal"));
            countries.Add(new CodedCountry(153, "New Caledonia"));
            countries.Add(new CodedCountry(157, "Nicaragua"));
            countries.Add(new CodedCountry(159, "Nigeria"));
            countries.Add(new CodedCountry(299, "Occupied Palestinian Territory"));
            countries.Add(new CodedCountry(221, "Oman"));
            countries.Add(new CodedCountry(165, "Pakistan"));
            countries.Add(new CodedCountry(166, "Panama"));
            countries.Add(new CodedCountry(168, "Papua New Guinea"));
            countries.Add(new CodedCountry(169, "Paraguay"));
            countries.Add(new CodedCountry(170, "Peru"));
            countries.Add(new CodedCountry(117, "Republic of Korea"));
            countries.Add(new CodedCountry(184, "Rwanda"));
            countries.Add(new CodedCountry(189, "Saint Lucia"));
            countries.Add(new CodedCountry(191, "Saint Vincent and the Grenadines"));
            countries.Add(new CodedCountry(244, "Samoa"));
            countries.Add(new CodedCountry(193, "Sao Tome and Principe"));
            countries.Add(new CodedCountry(194, "Saudi Arabia"));
            countries.Add(new CodedCountry(195, "Senegal"));
            countries.Add(new CodedCountry(196, "Seychelles"));
            countries.Add(new CodedCountry(197, "Sierra Leone"));
            countries.Add(new CodedCountry(25, "Solomon Islands"));
            countries.Add(new CodedCountry(201, "Somalia"));
            countries.Add(new CodedCountry(202, "South Africa"));
            countries.Add(new CodedCountry(38, "Sri Lanka"));
            countries.Add(new CodedCountry(207, "Suriname"));
            countries.Add(new CodedCountry(209, "Swaziland"));
            countries.Add(new CodedCountry(208, "Tajikistan"));
            countries.Add(new CodedCountry(216, "Thailand"));
            // Names that begin with a lowercase "the" are grouped here under T instead of under
            // their main word. Code that sorts or searches these names must handle that prefix and
            // the lowercase first letter itself, because a case-sensitive ordinal sort would put
            // these after every capitalised name.
            countries.Add(new CodedCountry(12, "the Bahamas"));
            countries.Add(new CodedCountry(45, "the Comoros"));
            countries.Add(new CodedCountry(250, "the Democratic Republic of the Congo"));
            countries.Add(new CodedCountry(56, "the Dominican Republic"));
            countries.Add(new CodedCountry(75, "the Gambia"));
            countries.Add(new CodedCountry(120, "the Lao People's Democratic Republic"));
            countries.Add(new CodedCountry(158, "the Niger"));
            countries.Add(new CodedCountry(171, "the Philippines"));
            countries.Add(new CodedCountry(206, "the Sudan"));
            countries.Add(new CodedCountry(212, "the Syrian Arab Republic"));
            countries.Add(new CodedCountry(225, "the United Arab Emirates"));
            countries.Add(new CodedCountry(215, "the United Republic of Tanzania"));
            countries.Add(new CodedCountry(176, "Timor-Leste"));
            countries.Add(new CodedCountry(217, "Togo"));
            countries.Add(new CodedCountry(220, "Trinidad and Tobago"));
            countries.Add(new CodedCountry(222, "Tunisia"));
            countries.Add(new CodedCountry(223, "Turkey"));
            countries.Add(new CodedCountry(213, "Turkmenistan"));
            countries.Add(new CodedCountry(226, "Uganda"));
            countries.Add(new CodedCountry(234, "Uruguay"));
            countries.Add(new CodedCountry(235, "Uzbekistan"));
            countries.Add(new CodedCountry(155, "Vanuatu"));
            countries.Add(new CodedCountry(236, "Venezuela (Bolivarian Republic of)"));
            countries.Add(new CodedCountry(237, "Viet Nam"));
            countries.Add(new CodedCountry(249, "Yemen"));
            countries.Add(new CodedCountry(251, "Zambia"));
            countries.Add(new CodedCountry(181, "Zimbabwe"));


            // The list goes back with the same insertion order used above, so a display that binds
            // to it without sorting shows the countries in that order.
            return countries;
        }

        /// <summary>
        /// Returns one string of six space-separated tokens. A caller that splits on single spaces
        /// gets exactly six items, and their order is the order in which they appear in the
        /// literal.
        /// </summary>
        public static string GetTags()
        {
            // If a token is added or removed here, GetMulti returns a different number of values
            // from the number of tokens. Anything that relies on both having six items must then
            // be changed to match.
            return "MDER ADER DEC COEFFVAR SKEWNESS BRATE";
        }

        /// <summary>
        /// Returns an array with six elements, the same count as the tokens from GetTags, so index
        /// i here can line up with token i there when both are used together.
        /// </summary>
        public static double[] GetMulti()
        {
            // Every element is 1. A new array is created on each call, so changing one element in
            // the returned array does not affect later calls.
            return new double[6] { 1, 1, 1, 1, 1, 1 };
        }

        #endregion


        #region Construction

        /// <summary>
        /// The constructor takes no arguments and sets nothing. Creating an instance gives no
        /// access to any data that the static methods above do not already provide.
        /// </summary>
        public ReferenceQUARIVAN()
        {
        }

        #endregion
    }
}
