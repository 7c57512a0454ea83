/*
 * Scene component that holds inspector-set level data, control button references and question box
 * bonus objects, and exposes them through a static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GamePlayConfigData : MonoBehaviour
{
	private GamePlayConfigData()
	{
		
	}

    [SerializeField] private List<LevelConfigData> mLevelsData;

    [SerializeField] private GamePlayControlData mGamePlayControl;

    public GamePlayControlData GamePlayControl { get { return mGamePlayControl; } }

    void Start()
    {
        // Instance stays null until this Start has run, so reads from Awake, or from Start methods
        // that run earlier, get null; a second copy in the scene would overwrite it.
        mInstance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public CGameBonuses GameBonuses;

    private static GamePlayConfigData mInstance;


	public static GamePlayConfigData Instance { get { return mInstance; } }

    public List<LevelConfigData> LevelsData { get { return mLevelsData; } }
}

[System.Serializable]
public class GamePlayControlData
{
    public GameObject ControlParent;
    public ControlButon LeftButton;
    public ControlButon RightButton;
    public ControlButon JumpButton;
}


[System.Serializable]
public class ControlButon
{
    public GameObject ButtonParent;
    public GameObject Button;
    public tk2dUIItem tk2dController;
}


[System.Serializable]
public class CGameBonuses
{
    public List<GameObject> QuestionBoxBonuses;
}
