using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Velnotro.Abstractions;

[Serializable]
public class Distributor
{
	[Required]
	public string Name { get; set; }

	[Required]
	public Guid Guid { get; set; }

	[Required]
	public string ApplicationName { get; set; }

	[Required]
	public string DefaultWebUrl { get; set; }

	/// <summary>
	/// This is the address that any order from this distributor should be sent to.
	/// This is optional, and will fall back to the distributor name if not present
	/// </summary>
	public string SalesEmail { get; set; }

	[Required]
	public string ActivationEmailAddress { get; set; }

	/// <summary>
	/// Orders go to SalesEmail when it is non-empty; otherwise the distributor Name is used as the
	/// destination.
	/// </summary>
	public string SendOrdersTo => String.IsNullOrEmpty(SalesEmail) ? Name : SalesEmail;

	/// <summary>
	/// If supplied, this is an address that can be used to send support emails
	/// </summary>
	public string SupportEmailAddress
	{
		// Whitespace-only values count as absent here, unlike SendOrdersTo, which only checks for
		// null or empty.
		get => String.IsNullOrWhiteSpace(OptionalSupportEmailAddress) ? ActivationEmailAddress : OptionalSupportEmailAddress;
		set => OptionalSupportEmailAddress = value;
	}

	/// <summary>
	/// Excluded from JSON, so the support address round-trips through SupportEmailAddress, which
	/// serialises the fallback when no override is set.
	/// </summary>
	[JsonIgnore]
	public string OptionalSupportEmailAddress { get; set; }
}
