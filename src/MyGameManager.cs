using UnityEngine;
/// <summary>
/// for the business logic execed in a frame by frame base,such as methods are add in FixedUpdate men
/// for the logic execed only as a scene in a scene base to controll the changing between scenen 
/// for the application period servive things that not designed to destroyed during change scene
/// </summary>

public class MyGameManager {
    private static readonly MyGameManager _instance;

    /// <summary>
    /// Runs once, on first access to the type. It creates a root object that survives scene loads
    /// and hosts MainLoop_Sprite.
    /// </summary>
    static MyGameManager()
    {
        _instance = new MyGameManager();

		GameObject root = new GameObject ("__GameRoot__");
		root.AddComponent<MainLoop_Sprite> ();
		GameObject.DontDestroyOnLoad (root);
    }
    private MyGameManager()
    {

    }
    public static MyGameManager Instance
    {
        get {
            return _instance;
        }
    }
    /// <summary>
    /// service things
    /// </summary>
    private bool is_initialization = false;
    private MySceneControl m_sceneController;
    public void Initialization()
    {
        // Subsystems are created only once, but gravity is reassigned on every call.
        if (is_initialization == false) {
            is_initialization = true;
            m_sceneController = new MySceneControl();
            m_sceneController.Initialization();
            GameCache.Instance.Initialization();   
            MySoundManager.Instance.Initialization();
        }
        
		// Downward gravity of 200, about twenty times Unity's default of 9.81.
		Physics.gravity = new Vector3(0,-200.0f,0);
    }
    /// <summary>
    /// update logicscene
    /// </summary>
    /// <param name="dt"></param>
    public void FixedUpdate(float dt)
    {
        // m_sceneController is null until Initialization has run.
        m_sceneController.FixedUpdateController(dt);
    }

    //-------------app level methods

    public void endGame()
    {
        Application.Quit();
    }

    ///// <summary>
    ///// 提供个接口给LogicScene 
    ///// </summary>
    ///// <param name="nextLogicScene"></param> 
    public void gotoNextLogicScene(GlobleValue.ENUM_LogicScene nextLogicScene)
    {
        m_sceneController.changeLogicScene(nextLogicScene);
    }

}
