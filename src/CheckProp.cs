/*
 * While enabled, this listens to GameEventManager.CheckNum and swaps its sprite between two images
 * according to the End_Prop flag that matches mProp.
 */
using UnityEngine;

public class CheckProp : MonoBehaviour {
	private tk2dSprite propSprite;
	void Awake(){
		propSprite = this.GetComponent<tk2dSprite>();
	}
	public enum Prop{
		Smaller,
		Shield,
		Slower
	}
	public CheckProp.Prop mProp;

	 void OnEnable(){
		GameEventManager.CheckNum +=ChangeProp;
	}

	void OnDisable(){
			GameEventManager.CheckNum -=ChangeProp;
	}

	/// <summary>
	/// Each case reads a different End_Prop flag: when the flag is set, the first sprite name is
	/// used, otherwise the shared second one. Any other value leaves the sprite unchanged.
	/// </summary>
	void ChangeProp() {
		switch (mProp) {
		case Prop.Smaller:
			if(End_Prop.bo_smaller){
				propSprite.SetSprite("yishiyong");				
			}else{
				propSprite.SetSprite("1_0004_组-131-拷贝-2");
			    }
			break;
		case Prop.Shield:
			if(End_Prop.bo_shield){
				propSprite.SetSprite("yishiyong");				
			}else{
				propSprite.SetSprite("1_0004_组-131-拷贝-2");
			    }
			break;
		case Prop.Slower:
			if(End_Prop.bo_slower){
				propSprite.SetSprite("yishiyong");				
			}else{
				propSprite.SetSprite("1_0004_组-131-拷贝-2");
			    }
			break;
		default:
			break;
		}
	}

}
