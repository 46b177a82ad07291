namespace FENRATRA {
	// What a message gives. Gold..Stealth pick the icon img_<type>_N (value - 1); the value also names the
	// texture FENRATRA/UI/font2/message-item/NN. C0000..C0006 follow each other (8 + character index).
	public enum MessageBonusType_FENRATRA {
		Gold = 1,
		Diamond,
		Medal,
		Boost,
		Missile,
		Shield,
		Stealth,
		C0000,
		C0001,
		C0002,
		C0003,
		C0004,
		C0005,
		C0006,
		Story,
		Free,
		/// <summary>
		/// C0007 is 17, not 15: Story and Free sit between C0006 and C0007.
		/// </summary>
		C0007,
	}
}
