/*
 * Each Act removes 1000–1999 hp and sets isDead once hp reaches 0, so the default 10000 hp lasts 6
 * to 10 Acts.
 */
using UnityEngine;

public class VerifyCreature : GC_Entity {
	public int hp = 10000;
	public Transform center;
	private Animator anim;
	public override void Awake (){
		base.Awake ();
		anim = GetComponent <Animator> ();
	}
	public bool Act(){
		bool isDie = false;
		hp -= (int)(1000 + Random.value*1000); 
		if (hp <= 0) {
			isDie = true;
			anim.SetBool ("isDead", true);
		}
		return isDie;
	} 
	public void Win(){
		anim.SetBool ("isWin", true); 
	}
	public void Revive(){
		anim.SetBool ("isRevive", true); 
	}
}
