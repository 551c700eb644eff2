/*
 * A parsed sort instruction filled by MatrixConstructBuilder.Order; a new one sorts Asc by
 * AsciiNum, and IsOrdered stays false until a parenthesised part has been read.
 */
namespace PivotLibrary.Matrix
{
    public class Order
    {
        public Order()
        {
            SortOrder = SortOrder.Asc;
            SortType = SortType.AsciiNum;
        }
        public bool IsGroup { get; set; }
        public bool IsOrdered { get; set; }
        public string Name { get; set; }
        public string VarPrefix { get; set; }
        public string VarPattern { get; set; }
        public SortType SortType { get; set; }
        public SortOrder SortOrder { get; set; }
    }
}
