/*
 * Draws an outline around a TextMesh with eight child copies of it in outlineColor, each offset a
 * few screen pixels in one of eight directions and set a little farther from the camera. The
 * copies are built once by OnDrawGizmos, which the editor calls, and the created flag stops a
 * rebuild. OnEnable re-copies the font settings and recomputes the offsets, and Update copies the
 * text to the copies whenever it changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextOutline : MonoBehaviour {

   
    public Color outlineColor = Color.black;

	public bool resolutionDependant;
	public int doubleResolution = 1024;

	private TextMesh textMesh;
    public float pixelSize = 1;

    /// <summary>
    /// Filled by OnDrawGizmos; Update reads shadows[0], so the list must not be empty at run time.
    /// </summary>
    public List<GameObject> shadows;

    public bool created;

    void OnEnable()
    {
        textMesh = GetComponent<TextMesh>();
        SetOutlineText();
    }

    void SetOutlineText()
    {
        for (int i = 0; i < shadows.Count; i++)
        {
            TextMesh mesh = shadows[i].GetComponent<TextMesh>();


            mesh.lineSpacing = textMesh.lineSpacing;
            mesh.font = textMesh.font;
            mesh.fontSize = textMesh.fontSize;
            mesh.anchor = textMesh.anchor;
            mesh.alignment = textMesh.alignment;

            // The offset is applied in screen space and turned back into world space, so it is in
            // pixels whatever the camera's zoom; as children the copies then follow the text, but
            // the offset is recomputed only on enable.
            Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);

            // With pixelSize 1 and doubleResolution 1024, a 1920 by 1080 screen gives a 2 pixel
            // offset and a 1024 by 768 screen gives 1, since neither of its sides exceeds 1024.
            bool resolutionBool = (resolutionDependant && (Screen.width > doubleResolution || Screen.height > doubleResolution));
            Vector3 offset = GetOffset(i) * (resolutionBool ? 2 * pixelSize : pixelSize);
            Vector3 worldOffset = Camera.main.ScreenToWorldPoint(sp + offset);
            shadows[i].transform.position = worldOffset;
            shadows[i].transform.localScale = Vector3.one;

        }
    }

    void Update()
    {
        // Only the first copy is compared, since all copies are set together.
        if (shadows[0].GetComponent<TextMesh>().text != textMesh.text)
        {
            for (int i = 0; i < shadows.Count; i++)
            {
                shadows[i].GetComponent<TextMesh>().text = textMesh.text;
            }
        }
    }

    Vector3 GetOffset(int i)
    {
        // Directions run clockwise from straight up; z 0.1 puts each copy a little farther from
        // the camera than the text.
        switch (i%8)
        {

            case 0:
                return new Vector3(0, 1, 0.1f);
            case 1:
                return new Vector3(1, 1, 0.1f);
            case 2:
                return new Vector3(1, 0, 0.1f);
            case 3:
                return new Vector3(1, -1, 0.1f);
            case 4:
                return new Vector3(0, -1, 0.1f);
            case 5:
                return new Vector3(-1, -1, 0.1f);
            case 6:
                return new Vector3(-1, 0, 0.1f);
            case 7:
                return new Vector3(-1, 1, 0.1f);
            default:

                return Vector3.zero;
        }

    }
    void OnDrawGizmos()
    {

        textMesh = GetComponent<TextMesh>();        
        if (!created)
        {

            for (int i = 0; i < 8; i++)// 8 oko ruba
            {
                GameObject shadow = new GameObject("shadow");
                shadow.transform.position = Vector3.zero;

                shadow.AddComponent<TextMesh>();
                // make a text mesh ourseleves...seems a bit of overkill, but we can't add text to something unless it has the mesh as component 
                TextMesh mesh = shadow.GetComponent<TextMesh>();

                mesh.lineSpacing = textMesh.lineSpacing;
                mesh.font = textMesh.font;
                mesh.fontSize = textMesh.fontSize;
                mesh.anchor = textMesh.anchor;
                mesh.alignment = textMesh.alignment;

                if (!shadow.GetComponent<MeshRenderer>())
                {
                    // The copies share this object's material, so only their TextMesh color sets
                    // them apart.
                    shadow.AddComponent<MeshRenderer>().material = renderer.sharedMaterial;
                }
                else
                {
                    shadow.GetComponent<MeshRenderer>().material = renderer.sharedMaterial;
                }

                shadow.transform.parent = transform;
                shadow.GetComponent<TextMesh>().color = outlineColor;
                
                Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);

                bool resolutionBool = (resolutionDependant && (Screen.width > doubleResolution || Screen.height > doubleResolution));
                Vector3 offset = GetOffset(i) * (resolutionBool ? 2 * pixelSize : pixelSize);
                Vector3 worldOffset = Camera.main.ScreenToWorldPoint(sp + offset);
                shadow.transform.position = worldOffset;

                shadow.transform.localScale = Vector3.one;
                
                shadows.Add(shadow);
                
            }
            created = true;
        }
        // use this to update the text mesh, since these never change... or do they? 
        for (int i = 0; i < shadows.Count; i++)
        {
            if (shadows[i].GetComponent<TextMesh>().text != textMesh.text)
            {
                shadows[i].GetComponent<TextMesh>().text = textMesh.text;
            }
        }
    }
}
