/*
 * Base for parsed sentences, holding the identifier field, which subclasses may reassign.
 */
namespace Zalvedor.Nautical.Nmea;
public abstract class NmeaMessage : INmeaMessage
{
	public string Identifier { get; protected set; }
	protected NmeaMessage(string identifier) { Identifier = identifier; }
}
