namespace FENRATRA {
	// The race items, in the order of Items_FENRATRA's slots.
	public enum ItemType_FENRATRA {
		Boost,
		Missile,
		Stealth,
		Shield,
		/// <summary>
		/// None comes after the four items, so their values keep the slot order.
		/// </summary>
		None,
	}
}
