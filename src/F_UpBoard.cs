/*
 * Top bar that shows diamonds, money, energy, wave progress and a life bar; Awake registers it
 * with F_UpManager, which calls into it. Init finds the wave label and the WaveManager, writes the
 * wave text and plays a ReadyGo animation whose object is destroyed 3.5 s later. Update refreshes
 * the diamond and money labels every frame, while the energy label changes only through
 * F_UpManager.AddEnergy.
 */
using UnityEngine;

public class F_UpBoard : MonoBehaviour 
{
    public tk2dTextMesh m_DiamondLabel;
    public tk2dTextMesh m_EnergyLabel;
    public tk2dTextMesh m_MoneyLabel;
	public GameObject m_SpeedContrl;
    public tk2dSlicedSprite m_LifeBar;

    public GameObject m_MagicWaterIcon;

    public GameObject m_WaveObj;
    public tk2dTextMesh m_labelbg;
    public GameObject m_WaveManagerObj;
    private int currentWave;
    private int MaxWave;

	public GameObject m_ReadyGo;
    // Use this for initialization
    void Awake()
    {
        F_UpManager.getInstance().m_board = this;
    }
    void Start()
    {
        m_EnergyLabel.text = PlayerData.getInstance().GetCurrentEnergy().ToString();
        m_DiamondLabel.text = PlayerData.getInstance().m_Diamond.ToString();
        m_MoneyLabel.text = PlayerData.getInstance().m_Money.ToString();
    }

    public void Init()
    {
        m_WaveObj = transform.FindChild("WaveLabel/WaveText").gameObject;
        m_WaveManagerObj = GameObject.Find("WaveManager");
        currentWave = m_WaveManagerObj.GetComponent<WaveContorller>().CurWaveID;
        MaxWave = m_WaveManagerObj.GetComponent<WaveContorller>().WaveCount;
        // The shown maximum is WaveCount minus 1: with CurWaveID 2 and WaveCount 6, both labels
        // read 2 / 5.
        m_WaveObj.GetComponent<tk2dTextMesh>().text = "波次: " + currentWave.ToString() + " / " + (MaxWave - 1).ToString();
        m_labelbg.text = "波次: " + currentWave.ToString() + " / " + (MaxWave - 1).ToString();

		if (m_ReadyGo == null) 
		{
			// Loaded from Resources only when no object is assigned; DestroyReadyGo clears the
			// field, so the next Init loads a fresh copy.
			m_ReadyGo = Instantiate(Resources.Load("Prefabs/Energy/ReadyGo")) as GameObject;
		}

		m_ReadyGo.animation.Play ();
		Invoke ("DestroyReadyGo", 3.5f);
    }
	
    // Update is called once per frame
    void Update()
    {
        m_DiamondLabel.text = PlayerData.getInstance().m_Diamond.ToString();
        m_MoneyLabel.text = PlayerData.getInstance().m_Money.ToString();
    }

    void FixedUpdate()
    {
    }

    public void ReduceLife()
    {
        // Each call takes 0.25 off the bar's x scale, so a bar starting at 1 is empty after four
        // calls; once x is 0 or less, later calls do nothing.
        if (m_LifeBar.scale.x > 0)
        {
            m_LifeBar.scale -= new Vector3(0.25f, 0, 0);
        }
    }

    public void ChangeWave()
    {
        // Until both references are set, for example by Init, wave changes are ignored.
        if (m_WaveManagerObj == null || m_WaveObj == null)
        {
            return;
        }
        currentWave = m_WaveManagerObj.GetComponent<WaveContorller>().CurWaveID;
        MaxWave = m_WaveManagerObj.GetComponent<WaveContorller>().WaveCount;
        m_WaveObj.GetComponent<tk2dTextMesh>().text = "波次: " + currentWave.ToString() + " / " + (MaxWave - 1).ToString();
        
        m_labelbg.text = "波次: " + currentWave.ToString() + " / " + (MaxWave - 1).ToString();
    }

	void DestroyReadyGo()
	{
		Object.Destroy (m_ReadyGo);
		m_ReadyGo = null;
	}
}
