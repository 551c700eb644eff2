namespace Zalvedor.Nautical.Nmea;
/// <summary>
/// ZDA time and date: the full UTC date and time of the fix clock.
/// </summary>
public sealed class ZdaMessage : NmeaMessage, IDateTimeMessage
{
	public DateTimeOffset DateTime { get; }

	public ZdaMessage(string identifier, DateTimeOffset dateTime)
		: base(identifier)
	{
		DateTime = dateTime;
	}

	public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(DateTime)}: {DateTime}";
}
