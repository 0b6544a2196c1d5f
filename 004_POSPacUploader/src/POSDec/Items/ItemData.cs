namespace POSDec.Items
{
	/// <summary>
	/// This is the base class that all message/group data contents extend from.
	/// </summary>
	public abstract class ItemData
	{
		public abstract string HeaderString();
		/// <summary>
		/// Number of pad bytes that Message strips between the body and the checksum. It also sizes
		/// Pad.
		/// </summary>
		public abstract int PAD_LENGTH
		{
			get;
		}
		public abstract void DecodeData(byte[] itemDataBytes);
		public abstract override string ToString();
	}
}
