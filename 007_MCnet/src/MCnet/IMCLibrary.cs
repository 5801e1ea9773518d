namespace MCnet {
    /// <summary>
    /// A Media Center library: its Name and the Path it is kept in.
    /// </summary>
    public interface IMCLibrary : IMCBase {
        string Path { get; }
    }
}
