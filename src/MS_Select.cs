/*
 * On lock or unlock, after the base behaviour, greys out or restores each GroundColor in turn.
 */
using UnityEngine;

public class MS_Select : MgrScene 
{
	public GroundColor[] m_GroundColor;

	public override void Lock ()
	{
		base.Lock ();

		for(int i = 0; i < m_GroundColor.Length; i ++)
		{
			m_GroundColor[i].GroundLock();
		}
	}

	public override void Unlock ()
	{
		base.Unlock ();

		for(int i = 0; i < m_GroundColor.Length; i ++)
		{
			m_GroundColor[i].GroundUnlock();
		}
	}
}
