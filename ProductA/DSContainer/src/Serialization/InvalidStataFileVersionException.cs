/*
 * Exception that carries a file format number. Message is built from that number each time it is
 * read, e.g. 110 gives "Invalid Stata file version (110)", and no message is passed to the base
 * Exception.
 */
using System;

namespace DSContainer.Serialization
{
	/// <summary>
	/// Description of InvalidStataFileVersionException.
	/// </summary>
	public class InvalidStataFileVersionException: Exception
	{
		#region Encapsulated

		#region Format

		private int format;

		public int Format
		{
			get { return format; }
			private set { format = value; }
		}

		#endregion

		#region Message

		public override string Message
		{
			get
			{
                return String.Format("Invalid Stata file version ({0})", Format);
			}
		}

		#endregion

		#endregion

		#region Constructors
		
		#region InvalidStataFileVersionException(int format)

		public InvalidStataFileVersionException(int format)
		{
			Format = format;
		}
		
		#endregion
		
		#endregion
	}
}
