/*
 * Follows the player at the offset the camera had at Start, easing toward it with SmoothDamp each
 * frame, but only while the game state is Playing. FixPosition jumps straight to that offset.
 * ShakeCamera runs a coroutine that jitters the camera around its position at the moment it starts
 * and then restores it. Other methods size or letterbox the camera against the screen's aspect
 * ratio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// 摄像机遵循控制器
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so a later instance overwrites it.
        /// </summary>
        public static CameraController instance;
        public Transform playerTransform;
        [Header("相机遵循平滑时间")]
        public float smoothTime = 0.1f;
        /// <summary>
        /// SmoothDamp's running velocity, carried between frames by ref.
        /// </summary>
        private Vector3 velocity = Vector3.zero;

        /// <summary>
        /// Camera position minus player position, captured in Start; Update and FixPosition both
        /// keep this offset.
        /// </summary>
        private Vector3 originalDistance;

        /// <summary>
        /// 相机摇晃参数
        /// </summary>
        [Header("摇晃效果")]
        public float shakeDuration = 0.2f;
        public float shakeAmount = 0.2f;
        public float decreaseFactor = 0.3f;

        [HideInInspector] public Vector3 originalPos;
        private float currentShakeDuration = 0f;
        private float currentDistance;

        private void Awake()
        {
            instance = this;
        }

        // Start is called before the first frame update
        void Start()
        {
            originalDistance = transform.position - playerTransform.transform.position;
        }

        // Update is called once per frame
        void Update()
        {
            if (GameManager.Instance.GameState == GameState.Playing)
            {
                var destination = playerTransform.position + originalDistance;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, smoothTime);
            }
        }

        public void FixPosition()
        {
            transform.position = playerTransform.position + originalDistance;
        }

        [ContextMenu("相机抖动")]
        public void ShakeCamera()
        {
            StartCoroutine(Shake());
        }

        IEnumerator Shake()
        {
            originalPos = transform.position;
            currentShakeDuration = shakeDuration;
            while (currentShakeDuration > 0)
            {
                // Each frame picks a fresh random offset inside a sphere of radius shakeAmount
                // around originalPos.
                transform.position = originalPos + Random.insideUnitSphere * shakeAmount;
                // The timer drops by deltaTime times decreaseFactor, so with the defaults (0.2 /
                // 0.3) the shake lasts about 0.67 seconds.
                currentShakeDuration -= Time.deltaTime * decreaseFactor;
                yield return null;
            }
            // Returns to where the shake began, not to the current follow target.
            transform.position = originalPos;
        }


        private float devHeight = 12.8f;
        private float devWidth = 7.2f;

        /// <summary>
        /// 设置相机大小
        /// </summary>
        /// <param name="size"></param>
        public void SetOrthographic(float size)
        {
            GetComponent<Camera>().orthographicSize = size;
        }


        void FitDevWidth()
        {
            float screenHeight = Screen.height;
            Debug.Log($"screenHeight = {screenHeight}");
            float orthographicSize = GetComponent<Camera>().orthographicSize;
            float cameraAspect = Screen.width * 1f / Screen.height;
            // Visible width is twice the half-height orthographicSize times the width/height
            // ratio.
            float cameraWidth = orthographicSize * 2 * cameraAspect;
            Debug.Log($"cameraWidth = {cameraWidth}");
            // Only ever widens the view. Example: a 1080x2340 screen has an aspect of about 0.46,
            // so size 5 gives a width of 4.6, which is under 7.2; the size then becomes 7.2 / 0.92
            // ≈ 7.8.
            if (cameraWidth < devWidth)
            {
                orthographicSize = devWidth / (2 * cameraAspect);
                Debug.Log($"new orthographicSize = {orthographicSize}");
                GetComponent<Camera>().orthographicSize = orthographicSize;
            }
        }


        void LetterboxToTargetRatio()
        {
            float target_ratio = 9f / 16f;
            // Screen aspect divided by 9:16, so 1 means an exact match.
            float window_aspect = (float)Screen.width / Screen.height / target_ratio;
            var camera = GetComponent<Camera>();
            // A screen narrower than 9:16 keeps full width, and the height is reduced and centred
            // vertically, leaving bars above and below.
            if (window_aspect < 1.0f)
            {
                //设置相机的view port
                Rect rect = camera.rect;
                rect.width = 1.0f;
                rect.height = window_aspect;
                rect.x = 0;
                rect.y = (1.0f - window_aspect) / 2.0f;
                camera.rect = rect;
                return;
            }
            // A wider screen keeps full height, and the width is shrunk to 1/window_aspect and
            // centred horizontally.
            float scale = 1.0f / window_aspect;
            Rect rect1 = camera.rect;
            rect1.width = scale;
            rect1.height = 1.0f;
            rect1.x = (1.0f - scale) / 2.0f;
            rect1.y = 0;
            camera.rect = rect1;
        }


        void SizeToScreenAspect()
        {
            // 9/16 * 9 = 5.0625, which is then scaled by height/width; for example, 1920x1080
            // portrait gives 1920/1080 * 5.0625 = 9.
            float nowHeight = 9f / 16f * 9f;
            //当前屏幕高度 /屏幕宽度  * nowHeight = 实际摄像机大小
            float size = (float)Screen.height / Screen.width * nowHeight;
            GetComponent<Camera>().orthographicSize = size;
        }

    }
}
