/*
 * Pages through the first six help images. Enabling resets to page 0, NextPage advances one page,
 * and past the last page it wraps to page 0, hides the touch label and calls
 * MainScene._t.Close_Help.
 */
using UnityEngine;

public class MainScene_Help : MonoBehaviour {
    public  GameObject[]    Help;
    public  GameObject      m_TouchLabel;

	private int iCurrentPage;

	void OnEnable()
	{
		iCurrentPage = 0;

		Help[ 0 ].SetActive( true );

		for (int i = 1; i < 6; ++i)
		{
			Help[ i ].SetActive( false );
		}

        m_TouchLabel.SetActive(true);
	}

    public void NextPage()
    {
		Help[ iCurrentPage ].SetActive( false );

		if (iCurrentPage < 5)
		{
			++iCurrentPage;
		}
		else
		{
			iCurrentPage = 0;
            m_TouchLabel.SetActive(false);

			MainScene._t.Close_Help();
		}

		Help[iCurrentPage].SetActive( true );
	}
}
