/*
 * Holds a Tweener field and empty Start, ToScale, ToBig and OnDisable methods.
 */
using UnityEngine;
using DG.Tweening;
public class ItemSkill : MonoBehaviour 
{
	
	Tweener tw;
	void Start()
	{
	}
	void ToScale()
	{
	}
	void ToBig()
	{
	}
	void OnDisable()
	{
	}

}
