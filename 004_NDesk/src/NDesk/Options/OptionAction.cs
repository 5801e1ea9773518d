/*
 * Declares a generic callback taking a key and value, returning nothing.
 */
namespace NDesk.Options {
	public delegate void OptionAction<TKey, TValue> (TKey key, TValue value);
}
