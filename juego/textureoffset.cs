/*
 * Scrolls this object's main texture leftward over time and, whenever target is set, parents the
 * named arrow object to it, places it there flipped on z at height 1, then clears target.
 */
using UnityEngine;

[System.Serializable]
public class textureoffset : MonoBehaviour {
    public float scrollSpeed = 0.5f;
    public GameObject target = null;
    private GameObject flecha;

    public virtual void Start() {
        flecha = GameObject.Find("flecha_prefrab");
    }

    public virtual void Update() {
        // Offset grows with elapsed time, e.g. 4 s at speed 0.5 gives 2, applied as -2.
        var offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(-offset, 0f));
        if (target != null) {
            flecha.transform.parent = target.transform;
            flecha.gameObject.renderer.enabled = true;
            flecha.transform.position = target.transform.position;
            flecha.transform.LookAt(target.transform);
            flecha.transform.Rotate(0f, 0f, 180f);
            var position = flecha.transform.position;
            position.y = 1f;
            flecha.transform.position = position;
            // Clearing target makes the placement run once per assignment.
            target = null;
        }
    }
}
