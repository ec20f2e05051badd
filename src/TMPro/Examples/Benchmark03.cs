/*
 * Spawns NumberOfNPC text objects when the scene starts, each showing a yellow "@" at size 96 at
 * the world origin. SpawnType 0 uses TextMeshPro, and any other value uses the legacy TextMesh
 * with TheFont. Awake does nothing.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        /// <summary>
        /// Zero or a negative value spawns nothing, because the loop condition fails at once.
        /// </summary>
        public int NumberOfNPC = 12;

        public Font TheFont;


        void Awake()
        {
        }


        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // Only exactly 0 selects TextMeshPro, and every other value takes the TextMesh
                // branch.
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();

                    // Every object is placed at the same point, so all the glyphs overlap.
                    go.transform.position = Vector3.zero;

                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                else
                {

                    GameObject go = new GameObject();

                    go.transform.position = Vector3.zero;

                    TextMesh textMesh = go.AddComponent<TextMesh>();

                    // TheFont must be assigned for this branch, or reading its material throws.
                    // The renderer takes the font's material so the glyphs draw from that font's
                    // texture.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;

                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }



            }



        }
    }
}
