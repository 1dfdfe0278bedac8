/// <summary>
/// Type of data behind a user's record
/// </summary>
public enum EnumRecordType
{
	/// <summary>
	/// How a record's value is stored and shown.
	/// </summary>
	Int,
	Float,
	Time,
	Distance,
}
