/*
 * Holds state shared across scenes in one lazily created instance: the private constructor means
 * that only Instance creates it, on first access, and later accesses return that same object.
 */
using UnityEngine;

public class GameManager 
{
   
    public bool b_Plan;
    public int i_selectedShape;
    public bool b_isLiquied;
    public bool b_isCookies;
    public bool isPlayStart;

    public bool isAdReady;

    static GameManager instance;

    int Counter = 0;
    public float TimerObject = 60;

    GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new GameManager();
            }
                return instance;
        }
    }


}
