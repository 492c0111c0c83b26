/// <summary>
/// Lazily created singleton that holds a public reference to an F_BottonBoard and turns that
/// board's GameObject on or off in Show, doing nothing while no board is set.
/// </summary>
public class F_BottonManager
{
    static F_BottonManager m_Manager;
    public F_BottonBoard m_board;

    public F_BottonManager()
    {

    }

    public static F_BottonManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new F_BottonManager();
        }
        return m_Manager;
    }



    public void Show(bool show)
    {
        if (m_board == null)
        {
            return;
        }
        if (show)
        {
            m_board.gameObject.SetActive(true);
        }
        else
        {
            m_board.gameObject.SetActive(false);
        }
    }
}
