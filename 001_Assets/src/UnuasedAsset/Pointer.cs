/*
 * Gives one pointer interface over touch and mouse: with multi-touch enabled it reads Input
 * touches, otherwise it reports a single pointer at the mouse position. Update must run each frame
 * so the stored left-button state used by Count follows the mouse.
 */
using UnityEngine;

public static class Pointer {
    /// <summary>
    /// 手機多點觸控用，電腦版的話是用 mouseDown_0
    /// </summary>
    static bool isMouseDown;

    public static void Update() {
        // 電腦版機測用
        if (Input.GetMouseButtonDown(0)) {
            isMouseDown = true;
        }
        if (Input.GetMouseButtonUp(0)) {
            isMouseDown = false;
        }
    }

    /// <summary>
    /// 多少指頭 觸發
    /// </summary>
    public static int Count() {
        if (Input.multiTouchEnabled) {
            return Input.touchCount;
        } else {
            if (isMouseDown) {
                return 1;
            } else {
                return 0;
            }
        }
    }
    /// <summary>
    /// 某個指頭觸發的位置
    /// </summary>
    public static Vector2 Position(int pointer) {
        if (Input.multiTouchEnabled) {
            // Indexes Input.touches directly, so pointer must be below Input.touchCount; the mouse
            // branch ignores pointer.
            return Input.touches[pointer].position;
        } else {
            return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
    }
    /// <summary>
    /// 多點觸控平均位置
    /// </summary>
    public static Vector2 AvgPosition() {
        float x = 0.0f, y = 0.0f;

        Vector2 avg = new Vector2();

        if (Input.multiTouchEnabled) {
            if (Input.touchCount > 0) {
                x = Input.touches[0].position.x;
                y = Input.touches[0].position.y;
            }
            for (int i = 1; i < Input.touchCount; i++) {
                x += Input.touches[i].position.x;
                y += Input.touches[i].position.y;
            }

            // Sum of all touch positions divided by the count, e.g. touches at (0,0) and (100,50)
            // average to (50,25).
            avg.x = x / Input.touchCount;
            avg.y = y / Input.touchCount;

            return avg;
        }

        // Without multi-touch the mouse position is returned.
        return Position(0);
    }
}
