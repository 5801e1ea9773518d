/*
 * Enumerates three levels: no value, optional value, required value.
 */
namespace NDesk.Options {
	
	public enum OptionValueType {
		None,
		Optional,
		Required,
	}

}
