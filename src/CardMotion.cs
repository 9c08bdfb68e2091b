/// <summary>
/// Flies one card of a group order and reports when it is cut.
/// </summary>
public class CardMotion : GameEntity
{
    public delegate void CardMotionEventHandler(CardMotion e);
    public event CardMotionEventHandler CardCutListener;

    private int m_GroupSn;

    public int GroupSn
    {
        get { return m_GroupSn; }
    }

    public void OrderFly(CardGroupOrderLi order, int index)
    {
    }
}
