namespace Cross
{
	/// <summary>
	/// Ad table.
	/// </summary>
	public class AdTable
	{
		/// <summary>
		/// The list.
		/// </summary>
		public Status[] list = null;
		
		/// <summary>
		/// The status.
		/// </summary>
		public bool status = false;
		
		/// <summary>
		/// The eof.
		/// </summary>
		public bool eof = false;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Cross.AdTable"/> class.
		/// </summary>
		public AdTable()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Cross.AdTable"/> class.
		/// </summary>
		/// <param name="status">Status.</param>
		public AdTable(params Status[] status)
		{
			// Stores the given array as it is, without a copy; with no arguments the list is an
			// empty array, not null.
			this.list = status;
		}
		
		/// <summary>
		/// Status.
		/// </summary>
		public class Status
		{
			/// <summary>
			/// The identifier.
			/// </summary>
			public int id = 0;
			
			/// <summary>
			/// The active.
			/// </summary>
			public int active = 0;
			
			/// <summary>
			/// The state1.
			/// </summary>
			public int state01 = 0;
			
			/// <summary>
			/// The state2.
			/// </summary>
			public int state02 = 0;
			
			/// <summary>
			/// The state3.
			/// </summary>
			public int state03 = 0;
			
			/// <summary>
			/// The state4.
			/// </summary>
			public int state04 = 0;
			
			/// <summary>
			/// The state5.
			/// </summary>
			public int state05 = 0;
			
			/// <summary>
			/// The string1.
			/// </summary>
			public string string01 = null;
			
			/// <summary>
			/// The string2.
			/// </summary>
			public string string02 = null;
			
			/// <summary>
			/// The string3.
			/// </summary>
			public string string03 = null;
			
			/// <summary>
			/// The string4.
			/// </summary>
			public string string04 = null;
			
			/// <summary>
			/// The string5.
			/// </summary>
			public string string05 = null;
			
			/// <summary>
			/// Initializes a new instance of the <see cref="Cross.AdTable+Status"/> class.
			/// </summary>
			public Status()
			{
			}
			
			/// <summary>
			/// Initializes a new instance of the <see cref="Cross.AdTable+Status"/> class.
			/// </summary>
			/// <param name="id">Identifier.</param>
			/// <param name="active">Active.</param>
			/// <param name="state01">State1.</param>
			/// <param name="state02">State2.</param>
			/// <param name="state03">State3.</param>
			/// <param name="state04">State4.</param>
			/// <param name="state05">State5.</param>
			/// <param name="string01">String1.</param>
			/// <param name="string02">String2.</param>
			/// <param name="string03">String3.</param>
			/// <param name="string04">String4.</param>
			/// <param name="string05">String5.</param>
			public Status(int id, int active, int state01, int state02, int state03, int state04, int state05, string string01, string string02, string string03, string string04, string string05)
			{
				// Field meanings follow the callers: id picks the ad kind when the user is not
				// Japanese, state01 is the percent chance (1 to 100) of that AdMob dialog instead
				// of a plain alert, string01 is the promoted link, and string02 and string03 are
				// the neutral button labels for non-Japanese and Japanese users. Example: state01
				// = 30 gives roughly a 30% chance of the AdMob dialog; 0 always shows the alert,
				// and 100 or more always shows AdMob.
				this.id = id;
				this.active = active;
				this.state01 = state01;
				this.state02 = state02;
				this.state03 = state03;
				this.state04 = state04;
				this.state05 = state05;
				this.string01 = string01;
				this.string02 = string02;
				this.string03 = string03;
				this.string04 = string04;
				this.string05 = string05;
			}
		}
	}
}
