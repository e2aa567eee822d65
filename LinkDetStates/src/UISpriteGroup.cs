/*
 * Treats sprite names as the members of a Group: activating a name writes it into the UISprite on
 * the same object, so deactivating needs no work. isActive compares a name with the sprite's
 * current name.
 */
using UnityEngine;


[RequireComponent(typeof(UISprite))]
public class UISpriteGroup : Group<string>
{
	UISprite currentSprite;	

	//Override from UI
	public override string Name(string target)
	{
		return target;
	}	
	
	public override void Activate(string target)
	{
		if(currentSprite != null)
			currentSprite.spriteName = target;
	}
	
	public override void Deactivate(string target)
	{		
		//Don't need to do anything cause the spritename will change	
	}

	public override bool isActive(string target)
	{
		if(current != null)		
			return target.CompareTo(currentSprite.spriteName) == 0;
		
		return false;
	}
	
	//Sprite methods
	public void MakePixelPerfect()
	{
		currentSprite.MakePixelPerfect();
	}
	public void MakeSizePerfect()
	{
		currentSprite.MakeSizePerfect();	
	}
	
	void Awake(){
		currentSprite = this.transform.GetComponent<UISprite>();
	}
}
