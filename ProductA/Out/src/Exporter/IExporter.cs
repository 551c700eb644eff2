using System;

namespace Out.Exporter {
    /// <summary>
    /// What kind of content a matrix holds, so the exporter picks how to write it.
    /// The later names used by the pivot library (PivotLibrary) stand for the same kinds: Pivot for a data
    /// table, Notify for messages, ExportSheet for the table of contents.
    /// </summary>
    public enum MatrixType { DataTable, Image, Message, TableOfContents, Hidden, EditableChart, ExtraInfo,
        Pivot = DataTable, Notify = Message, ExportSheet = TableOfContents }
    public interface IExporter {
        /// <summary>
        /// Writes one matrix to a sheet using the given sheet options.
        /// </summary>
        void ExportSheet(ExportMatrix m, ExportSheetOptions options);
        void Save( String outputName );
        /// <summary>
        /// A type rather than an instance.
        /// </summary>
        System.Type Grapher { get; set; }
        String WorkFolder { get; set; }
        String PaperSettings { get; set; }
        void SetRTL();
    }
}
