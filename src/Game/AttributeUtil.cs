namespace Game {
	class AttributeUtil {
		// Add new attribute to the model.
		public static void Add(byte[] attributes, byte attributeId) {
			// Zero marks a free slot; if none is free the id is silently dropped.
			for (int i = 0; i < attributes.Length; i++) {
				if (attributes[i] == 0) {
					attributes[i] = attributeId;
					return;
				}
			}
		}
		// Whether attribute list includes an attribute.
		public static bool Contains(byte[] attributes, byte attributeId) {
			for (int i = 0; i < attributes.Length; i++) {
				if (attributes[i] == attributeId) {
					return true;
				}
			}
			return false;
		}
		// Remove attribute from the model.
		public static void Remove(byte[] attributes, byte attributeId) {
			// Clears every copy, leaving slots Add reuses.
			for (int i = 0; i < attributes.Length; i++) {
				if (attributes[i] == attributeId) {
					attributes[i] = 0;
				}
			}
		}
	}
}
