////////////////////
///스페이스 누르면 게임씬으로 ㄱ
///ESC 누르면 종료
///키는 스페이스와 ESC만 인식
///스페이스 로딩 이미지 반짝거림
///1. 선언부
///2. Void Start()
///3. Void Update()
///4. 기타 함수 및 코루틴
/////////////////////
using UnityEngine;
public class Opening : MonoBehaviour {

    //// ------------ 선언부 ------------
    //// 1. 컴포넌트 선언부 (작성법 : public or [SerializeField] 컴포넌트타입명 컴포넌트명 ---> public or [SerializeField] Transform myTransform)
    public GameObject spaceK;
    //// ------------ 컴포넌트 선언부 끝 ------------
    //// ------------ 선언부 끝 ------------

    //// ------------ 3 스타트 ------------
    void Start () {
        // Clears the saved score so the ending screen never shows a previous run's result if play
        // is quit early.
        PlayerPrefs.SetInt ("Score", 0);
        StartCoroutine ("Space");
    }
    //// ------------ 스타트 끝 ------------

    //// ------------ 4 업데이트 ------------
    void Update () {
        // GetKey is true every frame the key is held, so LoadLevel can be requested more than once
        // before the scene changes.
        if (Input.GetKey (KeyCode.Space)) {
            Application.LoadLevel ("PlayScene");
        }
        if (Input.GetKey (KeyCode.Escape)) {
            Application.Quit ();
        }
    }
    //// 스페이스바 누르면 게임씬으로 ㄱ, ESC누르면 게임 종료
    //// 키는 스페이스와 ESC만 인식
    //// 스페이스 로딩 이미지 반짝거림
    //// ------------ 업데이트 끝 ------------


    //// ------------ 5 기타 함수 ------------
    System.Collections.IEnumerator Space () {
        // Blinks the prompt forever: two seconds shown, one second hidden, until the scene is
        // unloaded.
        while (true) {
            spaceK.SetActive (true);
            yield return new WaitForSeconds (2f);
            spaceK.SetActive (false);
            yield return new WaitForSeconds (1f);
        }
    }
}
//// ------------ 기타 함수 끝 ---------
//// ------------ 오프닝 끝 ------------
