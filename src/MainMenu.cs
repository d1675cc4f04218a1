/*
 * Turns mouse clicks into main-menu actions by raycasting from the cursor and reacting only to
 * colliders tagged "GUI". A press plays a random click sound, shrinks the hit object and acts on
 * its name; a release grows whatever GUI object is under the cursor.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	private Ray ray;
	private RaycastHit hit;
	public Animation Team;
	public bool isOpen=false;
	public GameObject title;
	string imagePath;
	public AudioSource clickMusic;
	public AudioClip[] clickMusicList;

	void Update () {
		GetClicks ();
	}


	void GetClicks(){
		if(Input.GetMouseButtonDown(0)){
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,1000)){
				if(hit.transform.tag=="GUI"){
					clickMusic.clip=clickMusicList[RandomClickIndex()];
					clickMusic.Play();
					ButtonDown(hit.transform);
					if(hit.transform.name=="play"){
						Globe.loadName="Sakurascene";
						Application.LoadLevel("Loading");
					}
	
					if(hit.transform.name=="team"){
						// isOpen picks the clip, so the first click plays "titel" and the next
						// plays "title2".
						isOpen=!isOpen;
						if(isOpen){
							Team.Play("titel");
						}else{
							Team.Play("title2");
						}
					}

					if(hit.transform.name=="Share"){
						AchievementManager.Instance.ShowShareMenu();

					}



				}
			}
		}
		if(Input.GetMouseButtonUp(0)){
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,1000)){
				if(hit.transform.tag=="GUI"){
					ButtonUp(hit.transform);
				}
			}
		}
	}



	int RandomClickIndex(){
		// The integer overload excludes the maximum, giving 0 to Length-1.
		return Random.Range (0,clickMusicList.Length);
	}

	void ButtonDown(Transform button){
		// Because 0.8 × 1.25 = 1, the size is restored only if the release lands on the same
		// object.
		button.transform.localScale *= 0.8f;
	}
	
	void ButtonUp(Transform button){
		button.transform.localScale *= 1.25f;
	}

}
