/*
 * PlayUnlock runs Unlock, an empty method, only when isPay is set.
 */
using UnityEngine;
using DG.Tweening;
public class PlayUnlockManager : MonoBehaviour
{
	public void PlayUnlock()
	{
        if (!GameGridManager.instance.isPay)
        {

            return;
        }
		Unlock();

	}
	void Unlock()
	{
	}
}
