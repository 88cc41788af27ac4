/*
 * Shows an end screen driven by the integer saved under the PlayerPrefs key "Score". Each
 * threshold the score reaches activates one more score object. Scores of 8 or more and 12 or more
 * also start endless coroutines that swap two sprites every half second. A blinking prompt
 * coroutine runs the whole time, while Update reloads PlayScene on Space or quits on Escape.
 */
using System.Collections;
using UnityEngine;

public class Ending : MonoBehaviour
{
    private int score;
    public Sprite stagea0;
    public Sprite stageb0;
    public Sprite stagea1;
    public Sprite stageb1;
    public GameObject scoreHome0;
    public GameObject scoreHome1;
    public GameObject scoreHome2;
    public GameObject scoreHome3;
    public GameObject scoreHome4;
    public GameObject scoreHome5;
    public SpriteRenderer stage0SpriteRenderer;
    public SpriteRenderer stage1SpriteRenderer;
    public GameObject spaceK;

    private void Start()
    {
        StartCoroutine("Space");
        score = 0;
        // GetInt returns 0 when the key is absent, so no score object is shown.
        score = PlayerPrefs.GetInt("Score");

        // These checks are independent ifs, so they add up: a score of 9 activates objects 3, 2, 1
        // and 0 and starts HomeS3 only.
        if (score >= 12)
        {
            scoreHome5.SetActive(true);
            StartCoroutine("HomeS5");
        }

        if (score >= 10)
        {
            scoreHome4.SetActive(true);
        }

        if (score >= 8)
        {
            scoreHome3.SetActive(true);
            StartCoroutine("HomeS3");
        }

        if (score >= 6)
        {
            scoreHome2.SetActive(true);
        }

        if (score >= 3)
        {
            scoreHome1.SetActive(true);
        }

        if (score >= 1)
        {
            scoreHome0.SetActive(true);
        }
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            Application.LoadLevel("PlayScene");
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// One full sprite cycle takes one second and repeats with no exit condition.
    /// </summary>
    private IEnumerator HomeS3()
    {
        while (true)
        {
            stage0SpriteRenderer.sprite = stagea0;
            yield return new WaitForSeconds(0.5f);
            stage0SpriteRenderer.sprite = stageb0;
            yield return new WaitForSeconds(0.5f);
        }
    }

    private IEnumerator HomeS5()
    {
        while (true)
        {
            stage1SpriteRenderer.sprite = stagea1;
            yield return new WaitForSeconds(0.5f);
            stage1SpriteRenderer.sprite = stageb1;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Shows the prompt for two seconds, then hides it for one, a three-second cycle.
    /// </summary>
    private IEnumerator Space()
    {
        while (true)
        {
            spaceK.SetActive(true);
            yield return new WaitForSeconds(2);
            spaceK.SetActive(false);
            yield return new WaitForSeconds(1);
        }
    }
}
