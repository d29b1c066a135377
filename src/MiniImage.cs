/*
 * Builds a TILE_WIDTH by TILE_HEIGHT grid of small quads under this object and tints each one from
 * the matching pixel of a texture, giving a low-resolution preview. Awake creates the tiles and
 * keeps their material instances in tileArr, and setTexture then only recolours those materials,
 * so it must not run before Awake.
 */
using UnityEngine;

public class MiniImage : MonoBehaviour {

    public GameObject miniImageTilePrefab;

    Material[,] tileArr;
    /// <summary>
    /// Fully transparent black, used both for a null texture and for transparent pixels so those
    /// tiles disappear.
    /// </summary>
    Color emptyColor = new Color (0,0,0,0);

	// Use this for initialization
	void Awake () {
        tileArr = new Material[Session.TILE_WIDTH, Session.TILE_HEIGHT];

        float size = 0.0625f;
        for (int i = 0; i < Session.TILE_WIDTH; i++) {
            for(int j=0;j<Session.TILE_HEIGHT;j++){
                GameObject tileObj = GameObject.Instantiate(miniImageTilePrefab);
                tileObj.transform.parent = this.transform;
                // Each tile is 0.0625 wide and the 7.5 offset centres the 16 columns on the
                // parent, e.g. i = 0 sits at -0.46875 and i = 15 at +0.46875.
                tileObj.transform.localPosition = new Vector3((i - 7.5f) * size, (j - 7.5f) * size, 0);
                tileObj.transform.localScale = new Vector3(size, size, size);
                tileObj.transform.localEulerAngles = new Vector3(0, 180, 0);
                
                // Reading .material gives each tile its own material instance, so recolouring one
                // tile leaves the others unchanged.
                tileArr[i,j] = tileObj.GetComponent<Renderer>().material;
            }
        }
	}

    public void setTexture(Texture2D texture) {
        for (int i = 0; i < Session.TILE_WIDTH; i++) {
            for (int j = 0; j < Session.TILE_HEIGHT; j++)
            {
                Material material = tileArr[i, j];
                if (texture == null)
                {
                    material.color = emptyColor;
                }
                else
                {
                    // Pixel (i, j) maps straight to tile (i, j), so only the lower-left TILE_WIDTH
                    // by TILE_HEIGHT pixels are read, and GetPixel needs a readable texture.
                    Color color = texture.GetPixel(i, j);
                    if (color.a == 0)
                    {
                        material.color = emptyColor;
                    }
                    else
                    {
                        material.color = color;
                    }

                }
            }
        }
    
    }
}
