/*
 * Reads a cell's versions and formats from XML and reports whether a cell is withdrawn.
 * CellVersion.ReadElement builds each version from a version element, links it back to its parent
 * cell, and collects its formats into a list. IsWithdrawn then looks only at the last version in a
 * cell's Versions sequence. CellFormat is a plain holder for a format name and its byte size.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml;

namespace Zalvedor.Nautical.Ucsx.Model
{
    public static class CellExtensions
    {
        /// <summary>
        /// Only the last entry in Versions decides the result, whatever the earlier ones say; on an
        /// empty Versions sequence LINQ's Last() throws InvalidOperationException.
        /// </summary>
        public static bool IsWithdrawn( this ICell cell )
        {
            return cell.Versions.Last().IsWithdrawal;
        }
    }

    internal class CellVersion : ICellVersion
    {
        private LazyFormatList _formats;

        public CellVersionNumber VersionNumber { get; private set; }
        public bool IsBase { get; private set; }
        public bool IsWithdrawal { get; private set; }
        public DateTime? IssueDate { get; private set; }
        public DateTime? ApplicationDate { get; private set; }
        public IReadOnlyList<CellFormat> Formats => _formats;

        public ICell Cell { get; internal set; }

        /// <summary>
        /// Edition and UpdateNo are parsed with int.Parse and Size with long.Parse, so a missing or
        /// non-numeric value fails the whole read. IssueDate and ApplicationDate are optional and
        /// must be exactly eight digits in yyyyMMdd form. Formats are gathered with Descendants, so
        /// Format elements nested at any depth under the version are included, not just direct
        /// children.
        /// </summary>
        internal static CellVersion ReadElement( ICell parent, System.Xml.Linq.XElement version )
        {
            return new CellVersion()
            {
                Cell = parent,
                VersionNumber = new CellVersionNumber( version.ChildValue( "Edition", int.Parse ), version.ChildValue( "UpdateNo", int.Parse )),
                IsBase = version.ChildBoolValue( "IsBase" ),
                IsWithdrawal = version.ChildBoolValue( "IsWithdrawal" ),
                IssueDate = version.MaybeChildValue( "IssueDate", (s,ci) => DateTime.ParseExact( s, "yyyyMMdd", ci ) ),
                ApplicationDate = version.MaybeChildValue( "ApplicationDate", ( s, ci ) => DateTime.ParseExact( s, "yyyyMMdd", ci ) ),

                _formats = new LazyFormatList( version.Descendants("Format").Select( xe => new CellFormat(
                    xe.ChildValue( "Name" ), xe.ChildValue( "Size", long.Parse ) ) ) ),
            };
        }

        /// <summary>
        /// Produces the cell's text, then " v" and the version number, then " (b)" for a base
        /// version and " (w)" for a withdrawal; both suffixes appear when both flags are set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( Cell );
            sb.Append( " v" );
            sb.Append( VersionNumber );
            if (IsBase)
            {
                sb.Append( " (b)" );
            }
            
            if(IsWithdrawal)
            {
                sb.Append( " (w)" );
            }
            return sb.ToString();
        }
    }

    public class CellFormat
    {
        public string Name { get; private set; }

        public long Size { get; private set; }

        public CellFormat( string name, long size )
        {
            Name = name;
            Size = size;
        }
    }
}
