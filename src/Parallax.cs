/*
 * Scrolls this object's texture horizontally, opposite to the camera's movement, scaled by frame
 * time and speed.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {
	
  public Transform cam;
  public float speed=0.04f;
 
  private Vector3 lastPos;
  private Vector3 newPos;
 
  void Start () {
 
    lastPos = cam.position;
    newPos = cam.position;
  }
 
  void Update () {
 
    newPos = cam.position;
    // Camera moves of 0.02 or less in a frame leave the texture still.
    if (Vector3.Distance(newPos,lastPos) > 0.02f) {
       renderer.material.mainTextureOffset -=new Vector2 (lastPos.x-newPos.x,0) * Time.deltaTime * speed * 2;
       // The modulo keeps both offsets between -1 and 1.
       renderer.material.mainTextureOffset =new Vector2 (renderer.material.mainTextureOffset.x % 1,renderer.material.mainTextureOffset.y % 1);
      }
 
    lastPos=cam.position;
  }
}
