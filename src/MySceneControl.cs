/*
 * Maps a logic-scene enum value to a Unity scene and loads it by name; the other members do
 * nothing, and Initialization always reports success.
 */
using UnityEngine;

public class MySceneControl  {

    /*< summary >
     * 因为需要展现美术效果
     * 即Scene的变化包括本地Logic的改变
     * Scene的变化是为了展示Logic的变化
     * 可以简化认为
     * 唯一的方法是改变Logic再展示Scene的变化
     * 即 Logic - Scene   只存在一个上层的 LogicScene
     * 
     * 管理多个LogicScene
     * 提供方法为 ChangeLogicScene()
     * 会调用Unity方法展现Scene的变化
     * </summary>
     */

    protected GameObject m_curLogicObject;
    protected GameObject m_curMessageObject;
    protected bool m_hasObjectBegin;

    public void changeLogicScene(GlobleValue.ENUM_LogicScene next_logicObject)
    {
        // Only the menu and game values load a scene; any other value is logged and the current
        // scene stays.
        switch (next_logicObject) {
            case GlobleValue.ENUM_LogicScene.CaiDan_LogicScene: Application.LoadLevel("MenuScene"); break;
            case GlobleValue.ENUM_LogicScene.YouXiZhong_LogicScene: Application.LoadLevel("GameScene"); break;
            default: Debug.Log("Error changeLogicScene "); break;
        }
    }

    public void FixedUpdateController(float dt)
    {
    }

    public MySceneControl()
    {
    }

    public bool Initialization()
    {
        return true;
    }
}
