namespace GridInput
{
	/// <summary>
	/// Converts between a stored cell value and its display string, both ways.
	/// </summary>
	public interface IConverter
	{
		// ReSharper disable InconsistentNaming
		string ConvertVal(object value);

		object ConvertStr(string display);
		// ReSharper restore InconsistentNaming
	}
	
}
