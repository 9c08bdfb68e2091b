/*
 * Gates game logic on the pause flag: the per-frame and interval update overrides call
 * OnGameUpdate and OnGameElapseUpdate only while GC_Game.isGamePause is false, so subclasses
 * override those hooks instead.
 */
using PelveVia;


public class GameEntity : GC_Entity
{

    //重写GC.Entity的Update方法
    public override void OnUpdate()
    {
        if (!GC_Game.isGamePause)
        {
            OnGameUpdate();
        }
    }


    //OnUpate是游戏逻辑的入口
    public virtual void OnGameUpdate()
    {
    }

    //重写GC.Entity的OnElaspseUpdate方法
    //固定间隔频率OnElapseUpdate，如定时逻辑：建议使用该方法
    //在Inspector面板设置时间。
    public override void OnElapseUpdate()
    {
        if (!GC_Game.isGamePause)
        {
            OnGameElapseUpdate();
        }
    }

    //OnElapseUpdate是游戏逻辑的入口
    public virtual void OnGameElapseUpdate()
    {

    }

    


}
