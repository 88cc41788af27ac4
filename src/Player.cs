/*
 * Runs one timed matching game: holding Z, C or X cycles the left, right and body sprites through
 * three poses, while AnswerCheck picks a random target pose for each part, waits, and scores a
 * point when all three current poses match their targets. A correct round starts the Stick and
 * Cracker animations and at most one award coroutine, chosen by score thresholds. The pose indices
 * are shared between the input coroutines and AnswerCheck. Ending runs alongside AnswerCheck from
 * Start and, after 80 seconds, saves the score under "Score" in PlayerPrefs and loads EndingScene.
 */
using UnityEngine;
public class Player : MonoBehaviour {
    //// ------------ 프로퍼티 ------------
    //// 이미지 애니메이션
    public Sprite left0;
    public Sprite right0;
    public Sprite body0;
    public Sprite left1;
    public Sprite right1;
    public Sprite body1;
    public Sprite left2;
    public Sprite right2;
    public Sprite body2;
    /// <summary>
    /// Current pose indices, each kept in 0..2 and compared directly with leftAns, rightAns and
    /// bodyAns, so left0..left2 must be in the same order as leftA0..leftA2 (and likewise for right
    /// and body).
    /// </summary>
    private int leftS;
    private int rightS;
    private int bodyS;

    //// 이미지 애니메이션 스위칭 및 어디량
    public SpriteRenderer leftSpriteRenderer;
    public SpriteRenderer rightSpriteRenderer;
    public SpriteRenderer bodySpriteRenderer;
    /// <summary>
    /// Gates for Update: while a flag is false, holding its key starts no new coroutine, so a held
    /// key advances only one pose per waitS.
    /// </summary>
    private bool leftAni;
    private bool rightAni;
    private bool bodyAni;
    /// <summary>
    /// With 0.1 s, holding a key advances its part by about one pose per 0.1 s, wrapping 2 back to
    /// 0.
    /// </summary>
    private float waitS;
    private Vector3 leftVector0;
    private Vector3 rightVector0;
    private Vector3 bodyVector0;
    private Vector3 leftVector1;
    private Vector3 rightVector1;
    private Vector3 bodyVector1;
    private Vector3 leftVector2;
    private Vector3 rightVector2;
    private Vector3 bodyVector2;

    //// 정답 구하기
    public int leftAns;
    public int rightAns;
    public int bodyAns;
    private int score;
    /// <summary>
    /// Counts finished rounds and picks the round length in AnswerCheck; it is not reset in Start
    /// and begins at the field default of 0.
    /// </summary>
    private int roundsPlayed;

    //// 정답 이미지
    public Sprite leftA0;
    public Sprite rightA0;
    public Sprite bodyA0;
    public Sprite leftA1;
    public Sprite rightA1;
    public Sprite bodyA1;
    public Sprite leftA2;
    public Sprite rightA2;
    public Sprite bodyA2;

    //// 표창장 이미지
    public Sprite stagea0;
    public Sprite stageb0;
    public Sprite stagea1;
    public Sprite stageb1;

    //// 폭죽 이미지
    public Sprite cracker0;
    public Sprite cracker1;
    public Sprite cracker2;
    public Sprite cracker3;

    //// 표창장 활성화 조건
    private bool hs0;
    private bool hs1;
    private bool hs2;
    private bool hs3;
    private bool hs4;
    private bool hs5;
    public SpriteRenderer leftAnsSpriteRenderer;
    public SpriteRenderer rightAnsSpriteRenderer;
    public SpriteRenderer bodyAnsSpriteRenderer;

    //// 표창장 이미지 스위칭
    public SpriteRenderer stage0SpriteRenderer;
    public SpriteRenderer stage1SpriteRenderer;

    //// 폭죽 이임지 스위칭
    public SpriteRenderer crackerSpriteRenderer;

    //// 표창장 오브젝트 넣기
    public GameObject scoreHome0;
    public GameObject scoreHome1;
    public GameObject scoreHome2;
    public GameObject scoreHome3;
    public GameObject scoreHome4;
    public GameObject scoreHome5;

    //// 스틱 조종간
    public Transform stickTransform;
    /// <summary>
    /// Stick path values: the start x, a turning-point x and an end x, plus the per-step x shifts
    /// between them.
    /// </summary>
    private float basicRandom;
    private float middleRandom;
    private float lastRandom;
    private float b_mRandom;
    private float b_lRandom;
    //// ------------ 프로퍼티 ------------

    //// ------------ 3 스타트 ------------
    //// 프로그램이 시작하면 실행
    void Start () {

        //// 이미지 스위칭 구역
        leftSpriteRenderer.sprite = left0;
        bodySpriteRenderer.sprite = body0;
        rightSpriteRenderer.sprite = right0;

        //// ---------------------

        ////파라미터 초기화(부울이 false로 시작되면 그 구역에서 버그걸림)
        leftS = 0;
        rightS = 0;
        bodyS = 0;
        leftAni = true;
        rightAni = true;
        bodyAni = true;
        waitS = 0.1f;
        score = 0;
        hs0 = true;
        hs1 = true;
        hs2 = true;
        hs3 = true;
        hs4 = true;
        hs5 = true;

        //// ---------------------

        StartCoroutine ("AnswerCheck");
        StartCoroutine ("Ending");
    }
    //// ------------ 업데이트 ------------
    //// --------- 무한 실행 중 ---------
    void Update () {

        //// Z, C, X 키를 누르고 있으면 애니메이션이 스위칭 됩니다.
        if (Input.GetKey (KeyCode.Z) && leftAni) {
            StartCoroutine ("LeftAni");
        }
        if (Input.GetKey (KeyCode.C) && rightAni) {
            StartCoroutine ("RightAni");
        }
        if (Input.GetKey (KeyCode.X) && bodyAni) {
            StartCoroutine ("BodyAni");
        }
    }

    //// ------------ 업데이트 끝 ------------
    //// ------------ 5 기타 함수 ------------
    System.Collections.IEnumerator LeftAni () {
        // The flag is cleared before the pose changes and set back only after the wait, which
        // limits the rate to one step per waitS.
        leftAni = false;
        // The index goes 0 to 1 to 2, then wraps: 2 becomes 3 and is reset to 0.
        leftS++;
        if (leftS >= 3) {
            leftS = 0;
        }
        if (leftS == 0) {
            leftSpriteRenderer.sprite = left0;
        } else if (leftS == 1) {
            leftSpriteRenderer.sprite = left1;
        } else {
            leftSpriteRenderer.sprite = left2;
        }
        yield return new WaitForSeconds (waitS);
        leftAni = true;
    }
    System.Collections.IEnumerator RightAni () {
        rightAni = false;
        rightS++;
        if (rightS >= 3) {
            rightS = 0;
        }
        if (rightS == 0) {
            rightSpriteRenderer.sprite = right0;
        } else if (rightS == 1) {
            rightSpriteRenderer.sprite = right1;
        } else {
            rightSpriteRenderer.sprite = right2;
        }
        yield return new WaitForSeconds (waitS);
        rightAni = true;
    }
    System.Collections.IEnumerator BodyAni () {
        bodyAni = false;
        bodyS++;
        if (bodyS >= 3) {
            bodyS = 0;
        }
        if (bodyS == 0) {
            bodySpriteRenderer.sprite = body0;
        } else if (bodyS == 1) {
            bodySpriteRenderer.sprite = body1;
        } else {
            bodySpriteRenderer.sprite = body2;
        }
        yield return new WaitForSeconds (waitS);
        bodyAni = true;
    }
    
    //// 정답 검사하기
    System.Collections.IEnumerator AnswerCheck () {
        while (true) {
            // The integer overload of Random.Range excludes the upper bound, so each target is 0,
            // 1 or 2, matching the pose range.
            leftAns = Random.Range (0, 3);
            rightAns = Random.Range (0, 3);
            bodyAns = Random.Range (0, 3);

            if (leftAns == 0) {
                leftAnsSpriteRenderer.sprite = leftA0;
            } else if (leftAns == 1) {
                leftAnsSpriteRenderer.sprite = leftA1;
            } else if (leftAns == 2) {
                leftAnsSpriteRenderer.sprite = leftA2;
            }
            if (rightAns == 0) {
                rightAnsSpriteRenderer.sprite = rightA0;
            } else if (rightAns == 1) {
                rightAnsSpriteRenderer.sprite = rightA1;
            } else if (rightAns == 2) {
                rightAnsSpriteRenderer.sprite = rightA2;
            }
            if (bodyAns == 0) {
                bodyAnsSpriteRenderer.sprite = bodyA0;
            } else if (bodyAns == 1) {
                bodyAnsSpriteRenderer.sprite = bodyA1;
            } else if (bodyAns == 2) {
                bodyAnsSpriteRenderer.sprite = bodyA2;
            }

            // Rounds shorten as they pass: 10 s for the first, 8 s while roundsPlayed is 1 to 4,
            // 5 s for 5 to 9, then 4 s.
            if (roundsPlayed >= 10) {
                yield return new WaitForSeconds (4f);
            } else if (roundsPlayed >= 5) {
                yield return new WaitForSeconds (5f);
            } else if (roundsPlayed >= 1) {
                yield return new WaitForSeconds (8f);
            } else {
                yield return new WaitForSeconds (10f);
            }
        
            //// 정답 매치 하기
            roundsPlayed++;
            // Compares the poses held at the end of the wait; pose changes during the round do not
            // matter, only the final state.
            if (leftAns == leftS && rightAns == rightS && bodyAns == bodyS) {
                score++;
            
                //// 막대기
                StartCoroutine ("Stick");
                //// 폭죽
                StartCoroutine ("Cracker");
            
                //// 표창
                if (score >= 12 && hs5) {
                    StartCoroutine ("HomeS5");
                } else if (score >= 10 && hs4) {
                    StartCoroutine ("HomeS4");
                } else if (score >= 8 && hs3) {
                    StartCoroutine ("HomeS3");
                } else if (score >= 5 && hs2) {
                    StartCoroutine ("HomeS2");
                } else if (score >= 3 && hs1) {
                    StartCoroutine ("HomeS1");
                } else if (score >= 1 && hs0) {
                    StartCoroutine ("HomeS0");
                }
            }
            
            // A short pause before the next round draws new targets.
            yield return new WaitForSeconds (0.1f);
        }
    }
    //// -----------------------------
    
    //// -----------------------------
    //// 표창장
    System.Collections.IEnumerator HomeS0 () {
        // The flag is cleared before the 1.8 s delay, so the award cannot start twice while it is
        // waiting.
        hs0 = false;
        yield return new WaitForSeconds (1.8f);
        scoreHome0.SetActive (true);
        yield return 0;
    }
    System.Collections.IEnumerator HomeS1 () {
        hs1 = false;
        yield return new WaitForSeconds (1.8f);
        scoreHome1.SetActive (true);
        yield return 0;
    }
    System.Collections.IEnumerator HomeS2 () {
        hs2 = false;
        yield return new WaitForSeconds (1.8f);
        scoreHome2.SetActive (true);
        yield return 0;
    }
    System.Collections.IEnumerator HomeS3 () {
        hs3 = false;
        yield return new WaitForSeconds (1.8f);
        scoreHome3.SetActive (true);
        // Unlike HomeS0 and HomeS1, this coroutine never ends: after showing its object it swaps
        // stage0 between stagea0 and stageb0 every 0.5 s until the scene is unloaded.
        while (true) {
            stage0SpriteRenderer.sprite = stagea0;
            yield return new WaitForSeconds (0.5f);
            stage0SpriteRenderer.sprite = stageb0;
            yield return new WaitForSeconds (0.5f);
        }
    }
    System.Collections.IEnumerator HomeS4 () {
        hs4 = false;
        yield return new WaitForSeconds (1.8f);
        scoreHome4.SetActive (true);
        yield return 0;
    }
    /// <summary>
    /// Same pattern as HomeS3, but shows scoreHome5 and flashes stage1 between stagea1 and stageb1.
    /// </summary>
    System.Collections.IEnumerator HomeS5 () {
        hs5 = false;
        yield return new WaitForSeconds (1.8f);
        scoreHome5.SetActive (true);
        while (true) {
            stage1SpriteRenderer.sprite = stagea1;
            yield return new WaitForSeconds (0.5f);
            stage1SpriteRenderer.sprite = stageb1;
            yield return new WaitForSeconds (0.5f);
        }
    }
    //// -----------------------------

    //// -----------------------------
    //// 폭죽
    System.Collections.IEnumerator Cracker () {
        // Shows three frames for 0.2 s each, then returns to cracker0; if two runs overlap, both
        // write to the same renderer.
        crackerSpriteRenderer.sprite = cracker1;
        yield return new WaitForSeconds (0.2f);
        crackerSpriteRenderer.sprite = cracker2;
        yield return new WaitForSeconds (0.2f);
        crackerSpriteRenderer.sprite = cracker3;
        yield return new WaitForSeconds (0.2f);
        crackerSpriteRenderer.sprite = cracker0;
    }
    //// -----------------------------
    
    //// -----------------------------
    //// 엔딩
    System.Collections.IEnumerator Ending () {
        // Counted from Start, so a match lasts 80 seconds no matter how many rounds are played.
        yield return new WaitForSeconds (80f);
        PlayerPrefs.SetInt ("Score", score);
        Application.LoadLevel ("EndingScene");
    }
    //// -----------------------------

    //// -----------------------------
    //// 나무막대기
    System.Collections.IEnumerator Stick () {
        // The stick rises from y = -7 in 50 steps of 0.16 to y = 1 while x moves from basicRandom
        // to middleRandom, then falls 50 steps of 0.08 to y = -3 while x moves to lastRandom.
        // Example: basic 10 and middle 4 give b_m = 0.12, and 10 - 50 × 0.12 = 4.
        basicRandom = Random.Range (-12f, 12f);
        middleRandom = Random.Range (-6f, 6f);
        lastRandom = Random.Range (-2.5f, 2.5f);
        b_mRandom = (basicRandom - middleRandom) / 50;
        b_lRandom = (middleRandom - lastRandom) / 50;
        
        stickTransform.position = new Vector3 (basicRandom, -7, 1);
        for (int i = 0; i < 50; i++) {
            stickTransform.position = new Vector3 (stickTransform.position.x - b_mRandom, stickTransform.position.y + 0.16f, 1);
            yield return new WaitForSeconds (0.01f);
            // On the last ten rising steps, the extra 0.01 s wait slows the stick near the top of
            // its path.
            if (i >= 40) {
                yield return new WaitForSeconds (0.01f);
            }
        }
        for (int i = 0; i < 50; i++) {
            stickTransform.position = new Vector3 (stickTransform.position.x - b_lRandom, stickTransform.position.y - 0.08f, 1);
            yield return new WaitForSeconds (0.007f);
            // On the first eleven falling steps, the extra wait also slows the start of the
            // descent.
            if (i <= 10) {
                yield return new WaitForSeconds (0.01f);
            }
        }
        yield return new WaitForSeconds (0.1f);
        // Moves the stick far away at -100, -100 instead of deactivating it, so the next Stick run
        // only needs to set its position again.
        stickTransform.position = new Vector3 (-100f, -100f, 1);
    }
    //// -----------------------------


}
//// ------------ 기타 함수 끝 ------------
//// ------------ 플레이 씬 끝 ------------
