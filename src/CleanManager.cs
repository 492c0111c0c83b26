/// <summary>
/// Lazy singleton that turns one-based cleaner button numbers into zero-based list indices and
/// passes them to the registered CleanBoard.
/// </summary>
public class CleanManager
{
    private static CleanManager m_manager;
    public CleanBoard m_board;

    private CleanManager()
    {
    }

    public static CleanManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new CleanManager();
        }
        return m_manager;
    }

    public void SetCleanBgActiveByIndex(int index, bool active)
    {
        index--;
        m_board.SetCleanBgActiveByIndex(index,active);
    }
}
