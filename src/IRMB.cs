using UnityEngine;
/// <summary>
/// 广告接口
/// </summary>
public interface IRMB 
{
    /// <summary>
    /// Contract for ad components such as ShiPinManager: Init, Show and DestoryShow.
    /// </summary>
    void Show();
    void Init();
    /// <summary>
    /// Implementers must match this exact spelling; renaming it breaks every implementing class.
    /// </summary>
    void DestoryShow();
}
