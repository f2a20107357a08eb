/*
 * Holds every active buff, ticks each one every physics step, and detaches and drops it once it
 * reports Complete. A non-stackable buff replaces an earlier buff of the same class on the same
 * target.
 */
using UnityEngine;
using System.Collections.Generic;

	public class BuffManager : IManager {
		
		List<IBuff> Buffs;
		
		
		// Use this for initialization
		void Start () {
			Buffs = new List<IBuff>();
		}

		void FixedUpdate () {
			// Finished buffs are collected first, because removing from a List while enumerating
			// it throws.
			List<IBuff> removables = new List<IBuff>();
			foreach(IBuff buff in Buffs) {
				buff.update();
				if(buff.Complete) {
					removables.Add(buff);
				}
			}
			
			foreach(IBuff rbuff in removables) {
				rbuff.detach();
				Buffs.Remove(rbuff);
			}
		}
		
		public void AddBuff(IBuff buff) {
			if(!buff.Stackable) {
				IBuff toreplace = null;
				foreach(IBuff tbuff in Buffs) {
					// If several buffs match, only the last one found is replaced.
					if(buff.GetType()==tbuff.GetType() && buff.Target==tbuff.Target) {
						toreplace = tbuff;
					}
				}
				if(toreplace != null) {
					// Detaching before the new buff attaches undoes the old modifier before the
					// new one applies.
					toreplace.detach();
					Buffs.Remove(toreplace);
				}
			}
			Buffs.Add(buff);
			buff.attach();
		}
		
		public void RemoveAvatarBuffs(GameObject purgetarget) {
			List<IBuff> removables = new List<IBuff>();
			foreach(IBuff buff in Buffs) {
				if(buff.Target==purgetarget) {
					removables.Add(buff);
				}
			}
			
			foreach(IBuff rbuff in removables) {
				rbuff.detach();
				Buffs.Remove(rbuff);
			}
		}
		
		public bool CheckPurge(GameObject checktarget) {
			foreach(IBuff buff in Buffs) {
				if(buff.Target==checktarget) {
					// True if any buff is active on the target.
					return true;
				}
			}
			return false;
		}
	}
