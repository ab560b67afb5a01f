/*
 * Dresses the decoration scene: at start it swaps three layer sprites to match the shape picked
 * earlier and kept in GameManager, then lets the player toggle a liquid layer and a cookies layer.
 * Each toggle shows or hides its layer through the sprite's alpha, keeps a local flag and the
 * matching GameManager flag in step, and plays a click sound and the particle burst. Escape goes
 * back one build index and NextBtn goes forward one.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {
    /// <summary>
    /// Local copies of the two topping states, flipped together with the GameManager flags in
    /// Liquied and Cookies.
    /// </summary>
    bool isLiquid;
    bool isCookies;
    void Start () {
        // The local and shared flags both start false, so the first call to each toggle makes its
        // layer opaque and sets its flag.
        isLiquid = false;
        isCookies = false;
        // Sorting order 12 draws the particles in front of sprites with a lower order.
        GameObject.Find("Particle System").GetComponent<Renderer>().sortingOrder = 12;

        GameManager.Instance.b_isCookies = false;
        GameManager.Instance.b_isLiquied = false;

        // Shape N selects the sprites named N plus shape, lyer and cookies; any value other than
        // 1, 2 or 3 leaves the scene's sprites unchanged.
        switch (GameManager.Instance.i_selectedShape)
        {
            case 1:
                GameObject.Find("Chocolate").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Chocolate").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1shape"));
                GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1lyer"));
                GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("1cookies"));
                break;
            case 2:
                GameObject.Find("Chocolate").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Chocolate").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("2shape"));
                GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("2lyer"));
                GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("2cookies"));
                break;
            case 3:
                GameObject.Find("Chocolate").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Chocolate").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("3shape"));
                GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("3lyer"));
                GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("3cookies"));
                break;
        }
    }

    void Update ()
    {
        // GetKey is true on every frame the key is held, and the load uses build indices: from
        // scene 4 it loads scene 3.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }

    /// <summary>
    /// Alpha 1 shows the liquid layer and alpha 0 hides it; the sound and particles play on both
    /// branches.
    /// </summary>
    void Liquied()
    {
        if (isLiquid == false)
        {
            GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
            GameManager.Instance.b_isLiquied = true;
            isLiquid = true;
        }
        else
        {
            GameObject.Find("LiquidLayer").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
            GameManager.Instance.b_isLiquied = false;
            isLiquid = false;
        }
        GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
        GameObject.Find("Particle System").GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Works like Liquied, but for the cookies layer and its flags.
    /// </summary>
    void Cookies()
    {
        if (isCookies == false)
        {
            GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
            GameManager.Instance.b_isCookies = true;
            isCookies = true;
        }
        else
        {
            GameObject.Find("BeansLayer").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
            GameManager.Instance.b_isCookies = false;
            isCookies = false;
        }
        GameObject.Find("ClickSound").GetComponent<AudioSource>().Play();
        GameObject.Find("Particle System").GetComponent<ParticleSystem>().Play();
    }


    /// <summary>
    /// Loads the next build index, for example scene 3 to scene 4.
    /// </summary>
    void NextBtn()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
