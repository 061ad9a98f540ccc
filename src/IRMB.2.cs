public interface IRMB
{
    /// <summary>
    /// Implementers must match this exact spelling; renaming it breaks every implementing class.
    /// </summary>
    void DestoryShow();
    void Show();
    void Init();
}
