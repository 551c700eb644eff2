/*
 * Fixed byte lengths and limits for the serialized file layout. Each name, label and format field
 * length is one more than its matching maximum, e.g. VAR_NAME_LENGTH 33 against
 * MAX_VAR_NAME_LENGTH 32, and VAR_LABEL_LENGTH 81 against MAX_VAR_LABEL_LENGTH 80.
 */
namespace DSContainer.Core.Serialization
{
	/// <summary>
	/// Description of Constants.
	/// </summary>
	public class Constants
	{
		public const byte FILE_TYPE = 1;
		public const byte UNUSED = 0;

		public const byte DATA_LABEL_LENGTH = 81;
		public const byte VAR_NAME_LENGTH = 33;
		public const byte VALUE_FORMAT_NAME_LENGTH = 33;
		public const byte VAR_FORMAT_LENGTH = 49;
		public const byte OLD_VAR_FORMAT_LENGTH = 12;
		public const byte VAR_LABEL_LENGTH = 81;
		public const byte TIMESTAMP_LENGTH = 18;

		public const int DEFAULT_FILE_CODE_PAGE = 1251; // Russian file encoding

		public const byte MAX_STRING_VALUE_LENGTH = 244;
		public const byte MAX_VAR_NAME_LENGTH = 32;
		public const byte MAX_VAR_LABEL_LENGTH = 80;
		public const int TABULA_MAX_UNIQUE_COUNT = 99;
	}
}
