/*
 * Each update eases the child "Earth" toward the rotation picked from ros by setting I, closing 4%
 * of the remaining gap per call.
 */
using UnityEngine;

public class CountryEarth : GC_Entity {
	
	public Quaternion[] ros;
	private Quaternion m_RoTo;
	private Transform m_Earth;
	void Start () {
		m_Earth = T.Find ("Earth");
	}
	public int I{
		set { m_RoTo = ros [value]; }
	}
	public override void OnUpdate () {
		m_Earth.localRotation = Quaternion.Lerp (m_Earth.localRotation, m_RoTo, 0.04f);
	}
}
