/*
 * Checks how CellStyles turns style keys into typed properties, and how FormatOptions fills a page
 * settings text. Section turns indented INI text into a key/value dictionary that ParseStyles
 * takes. The tests cover typed values, origin pairs kept for copying and overloading, fallbacks
 * for unreadable values, and page defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Out;
using Out.Editable;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// Cell styles read from the style INI, and the page settings text (Out).
    /// </summary>
    public class OutStyleTests
    {
        private static Dictionary<string, string> Section(string text)
        {
            // Lines are split on '\n' and trimmed, and those without '=' (such as the blank first
            // line of a verbatim string) are dropped. Each kept line splits at its first '=', so a
            // value may contain '=', but a repeated key throws.
            return text.Split('\n').Select(l => l.Trim()).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        [Fact]
        public void ParsesAStyleSectionFromIniText()
        {
            var style = new CellStyles { Name = "title" };
            style.ParseStyles(Section(@"
                FONT=Arial
                FONT_SIZE=14
                BOLD=1
                ALIGN=Left
                BGCOLOR=#FFFF00
                BORDER_BOTTOM_STYLE=Double
                BORDER_BOTTOM_WIDTH=2
                BORDER_BOTTOM_COLOR=Red
                PRECISION=0.00
                HEIGHT=20"));

            Assert.Equal("Arial", style.FontFamily);
            Assert.Equal(14, style.FontSize);
            Assert.True(style.IsBold);
            Assert.False(style.IsItalic);
            // ALIGN=Left is read as StringAlignment.Near for HorizontalAlignment.
            Assert.Equal(StringAlignment.Near, style.HorizontalAlignment);
            Assert.Equal(SpreadsheetGear.Color.FromArgb(255, 255, 255, 0), style.BackColor);
            Assert.Equal(SideBorderStyle.Double, style.Border.Bottom.Style);
            Assert.Equal(2, style.Border.Bottom.Thickness);
            Assert.Equal(SpreadsheetGear.Color.FromArgb(255, 255, 0, 0), style.Border.Bottom.Color);
            Assert.Null(style.Border.Top);
            Assert.Equal("0.00", style.ValuesFormatString);
            Assert.Equal(20f, style.Height);
            // Pairs parsed without the second argument are not recorded as origin data.
            Assert.Empty(style.OriginIniData);
        }

        [Fact]
        public void OverloadReplaysOnlyTheOriginPairsAndCopiesKeepTheirOwnPairs()
        {
            var source = new CellStyles { Name = "cell" };
            // With true, BOLD is kept as an origin pair; ITALIC, parsed afterwards without it, is
            // not.
            source.ParseStyles(new Dictionary<string, string> { { "BOLD", "true" } }, true);
            source.ParseStyles(new Dictionary<string, string> { { "ITALIC", "1" } });

            // The copy takes the style values but not the Name, and pairs parsed into the copy do
            // not reach the source's IniData.
            var copy = new CellStyles(source);
            copy.ParseStyles(new Dictionary<string, string> { { "FONT_SIZE", "9" } });
            Assert.Null(copy.Name);
            Assert.True(copy.IsItalic);
            Assert.False(source.IniData.ContainsKey("FONT_SIZE"));

            var target = new CellStyles();
            // OverloadWith replays only the origin pairs, so the target becomes bold but not
            // italic, and so it differs from the source while a plain copy equals it.
            target.OverloadWith(source);
            Assert.True(target.IsBold);
            Assert.False(target.IsItalic);
            Assert.True(source.Equals(new CellStyles(source)));
            Assert.False(source.Equals(target));
        }

        [Fact]
        public void UnreadableValuesFallBackAndUnknownBorderStylesThrow()
        {
            var style = new CellStyles();
            style.ParseStyles(Section(@"
                HEIGHT=tall
                FONT_SIZE=big
                MINWIDTH=?
                BORDER_TOP_WIDTH=x
                ALIGN=left
                BOLD=0"));

            // Unreadable numbers fall back: height 17, font size 12, min width 80, top border
            // width 1. ALIGN=left leaves Alignment at Center, and BOLD=0 is read as not bold.
            Assert.Equal(17f, style.Height);
            Assert.Equal(12, style.FontSize);
            Assert.Equal(80f, style.MinWidth);
            Assert.Equal(1, style.BorderTopWidth);
            Assert.Equal(StringAlignment.Center, style.Alignment);
            Assert.False(style.IsBold);
            // An unknown border style name throws ArgumentException instead of falling back like
            // the numbers above.
            Assert.Throws<ArgumentException>(() => style.ParseStyles(Section("BORDER_LEFT_STYLE=Dashed")));
        }

        [Fact]
        public void AnUnknownColourNameGivesTheDefaultAndTheOtherKeysAreRead()
        {
            var style = new CellStyles();
            style.ParseStyles(Section(@"
                COLOR=Reddish
                BGCOLOR=Bluish
                BOLD=1"));

            // Unknown colour names give Black text and a Transparent background, and the BOLD key
            // after them is still applied.
            Assert.Equal(SpreadsheetGear.Colors.Black, style.Color);
            Assert.Equal(SpreadsheetGear.Colors.Transparent, style.BgColor);
            Assert.True(style.IsBold);
        }

        [Fact]
        public void PageSettingsTextKeepsDefaultsForMissingKeys()
        {
            FormatOptions options = FormatOptions.GetFormatting("Size=A4;Orientation=Landscape;Left=36");

            // Missing keys keep their defaults, so only Left is taken from the text. Null text
            // gives Letter, Portrait and 72-point margins on every side.
            Assert.Equal("Size=A4;Orientation=Landscape;Left=36;Right=72;Top=72;Bottom=72", options.ToString());
            Assert.Equal("Size=Letter;Orientation=Portrait;Left=72;Right=72;Top=72;Bottom=72", FormatOptions.GetFormatting((string)null).ToString());
        }
    }
}
