/*
 * Animates a sprite sheet by shifting the material's texture offset each frame. On start it places
 * the object with a fixed transform chosen by screen width, or by width and height in two cases,
 * and any other resolution disables the object so it never animates. The public fields give the
 * grid size and the starting cell and are passed unchanged into SetSpriteAnimation every frame.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour{
	public int colCount =  4;
	public int rowCount =  4;
	/// <summary>
	/// rowNumber and colNumber shift every frame by whole rows and columns, adding to the computed
	/// indices.
	/// </summary>
	public int rowNumber = 0;
	public int colNumber = 0;
	/// <summary>
	/// Number of frames cycled. It can be fewer than colCount times rowCount to skip trailing
	/// cells, but it must not be zero, since the modulo would then throw.
	/// </summary>
	public int totalCells = 16;
	public int fps = 10;
	public Vector2 offset;
	
	void Start(){
	
	 // Branches run top to bottom, so the 960x540 and 1280x800 checks must stay before the
	 // width-only 960 and 1280 checks or they would never match.
	 if(Screen.width == 320){
		transform.localPosition = new Vector3(-11.38742f, -10.61001f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1218887f, 0.06080846f, 0.1203403f);
	}else if (Screen.width == 400){
		transform.localPosition = new Vector3(-13.15789f, -10.21675f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01119f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1218887f, 0.06080846f, 0.1203403f);
	}else if (Screen.width == 480){
		transform.localPosition = new Vector3(-12.34816f, -10.39562f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1218887f, 0.06080846f, 0.1203403f);
	}else if (Screen.width == 640){
		transform.localPosition = new Vector3(-13.95541f, -10.05379f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 800){
		transform.localPosition = new Vector3(-13.27549f, -10.22759f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 854){
		transform.localPosition = new Vector3(-13.82722f, -10.12659f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 960 && Screen.height == 540){
		transform.localPosition = new Vector3(-13.95541f, -10.05379f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 960){
		transform.localPosition = new Vector3(-12.34338f, -10.42896f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 1024){
		transform.localPosition = new Vector3(-11.38306f, -10.5882f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 1136){
		transform.localPosition = new Vector3(-13.86692f, -10.03457f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 2048){
		transform.localPosition = new Vector3(-11.38306f, -10.5882f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 1280 && Screen.height == 800){
		transform.localPosition = new Vector3(-12.83874f, -10.25376f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}else if (Screen.width == 1280){
		transform.localPosition = new Vector3(-13.89738f, -10.06541f, -11.69556f);
		transform.eulerAngles = new Vector3(86.01125f, 335.4656f, 354.8839f);
		transform.localScale = new Vector3(0.1175097f, 0.05862383f, 0.1160169f);
	}
	else
		gameObject.SetActive(false);
		
	}
	
	void Update (){
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	/// <summary>
	/// The frame index comes from elapsed time rather than a counter. At fps 10 and Time.time 2.35
	/// the index is 23, and with 16 cells it wraps to 7. That gives uIndex 3, vIndex 1 and cell
	/// size 0.25, so with zero row and column shifts the offset is (0.75, 0.5).
	/// </summary>
	public void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps){
		// Calculate index
		int index = (int)(Time.time * fps);
		// Repeat when exhausting all cells
		index = index % totalCells;
		
		// Size of every cell
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		
		// split into horizontal and vertical index
		var uIndex = index % colCount;
		// Integer division gives the row, and rows count downward from the top of the texture.
		var vIndex = index / colCount;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		offset = new Vector2((uIndex + colNumber) * size.x, (1.0f - size.y) - (vIndex + rowNumber) * size.y);
		
		// Reading material gives this object its own material instance, so other objects sharing
		// the original are not shifted.
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale  ("_MainTex", size);
	}
}
