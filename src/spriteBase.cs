/*
 * Extends the UI Image with scripted control of one sprite: loading textures by name, placing the
 * sprite in converted coordinates, setting pivots from a pixel or normalized centre, flipping, and
 * running fades, waves, moves and scales. Fades run as coroutines whose handles are cleared when
 * they finish. Waves, moves and scales are DOTween tweens tracked by flags that their OnComplete
 * callbacks reset. isAction reports whether any of these is still running, and stopAllAction ends
 * them all. getSettingData and setSettingData snapshot and restore position, rotation, pivot,
 * scale, colour, sprite name and priority.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スプライトベース
/// </summary>
public class spriteBase : Image
{
    /// <summary>
    /// セーブ用データ
    /// </summary>
    [Serializable]
    public class SettingData
    {
        /// <summary>
        /// getSettingData fills these fields. setSettingData applies all of them except EffType and
        /// EffPara, which are only carried through for the caller.
        /// </summary>
        public Vector2 localPostion;
        public Vector3 angle;
        public Vector2 pivot;
        public Vector2 scale;
        public Color color;
        public string spriteName;
        public string EffType;      // エフェクトタイプ
        public string EffPara;      // エフェクトパラメータ
        public int priority;
    }

    public enum AnchorType
    {
        Middle,
        LeftMiddle,
        RightMiddle,
    }

    public enum FadeType
    {
        Normal = 0,
        /// <summary>
        /// Only this value adds the material noise coroutine in FadeIn and FadeOut; every other
        /// type fades alpha alone.
        /// </summary>
        TvNoise = 43,
    };

    /// <summary>
    /// This value is copied into and out of SettingData; nothing else here reads it.
    /// </summary>
    public int priority;

    /// <summary>
    /// 設定データ取得
    /// </summary>
    /// <returns></returns>
    public spriteBase.SettingData getSettingData(string effType, string effPara)
    {
        SettingData data = new SettingData();

        // データを詰め込む
        data.localPostion = transform.localPosition;
        data.angle = transform.localEulerAngles;
        data.pivot = GetComponent<RectTransform>().pivot;
        data.scale = transform.localScale;
        data.color = color;

        // スプライトが読まれていた場合、そのファイル名を保存しておく
        if (sprite != null)
        {
            data.spriteName = sprite.name;
        }
        else
        {
            // An empty name makes setSettingData skip loading a texture.
            data.spriteName = "";
        }
        data.priority = priority;

        // エフェクトパラメータ
        data.EffType = effType;
        data.EffPara = effPara;

        return data;
    }

    /// <summary>
    /// データ詰め替え
    /// </summary>
    /// <param name="data"></param>
    public void setSettingData(SettingData data)
    {
        transform.localPosition = data.localPostion;
        transform.localEulerAngles = data.angle;
        // The pivot is restored before the texture, and SetTexture can still overwrite it when
        // this instance has a pixel centre from SetCenter.
        GetComponent<RectTransform>().pivot = data.pivot;
        transform.localScale = data.scale;
        color = data.color;
        priority = data.priority;

        // 枠系の立ち絵のロード
        if (data.spriteName != "")
        {
            // "window_0"が含まれていた場合、未定義系のためロードしない
            // "win_name"が含まれていた場合、未定義系のためロードしない
            if ((!data.spriteName.Contains("window_0")) && (!data.spriteName.Contains("win_name")))
            {
                SetTexture(data.spriteName);
            }
        }
    }

    public void SetWave(int type, int max, float time)
    {
        StopWave();
        // The position is saved so StopWave can put the sprite back where the wave began.
        waveStartPos = transform.localPosition;

        int dir = 1;
        // A negative time loops endlessly, because SetLoops(-1) repeats forever in DOTween; each
        // cycle then lasts 10 seconds.
        if (time < 0.0f)
        {
            dir = -1;
            time = 10.0f;
        }

        // 指定時間で往復し続ける
        isWaving = true;
        // Type 0 shakes along x, 1 along y, 3 along one diagonal and 4 along the other. Type 2
        // alternates both diagonals, each taking half the given time. Every punch uses 10
        // vibrations and no elasticity.
        if (type == 0)
        {
            waveTweener = transform.DOPunchPosition(new Vector3(max, 0.0f), time, 10, 0.0f, false).SetLoops(dir).OnComplete(() =>
            {
                isWaving = false;
            });
        }
        else if (type == 1)
        {
            waveTweener = transform.DOPunchPosition(new Vector3(0.0f, max), time, 10, 0.0f, false).SetLoops(dir).OnComplete(() =>
            {
                isWaving = false;
            });
        }
        else if (type == 2)
        {
            // Type 2 runs on its own Sequence, so the previous Sequence is killed before it is
            // replaced.
            waveSequence.Kill();
            waveSequence = DOTween.Sequence();
            waveSequence.Append(transform.DOPunchPosition(new Vector3(max, max), time * 0.5f, 10, 0.0f, false));
            waveSequence.Append(transform.DOPunchPosition(new Vector3(-max, max), time * 0.5f, 10, 0.0f, false));
            waveSequence.SetLoops(dir).OnComplete(() =>
            {
                isWaving = false;
            });

            waveSequence.Play();
        }
        else if (type == 3)
        {
            waveTweener = transform.DOPunchPosition(new Vector3(max, max), time, 10, 0.0f, false).SetLoops(dir).OnComplete(() =>
            {
                isWaving = false;
            });
        }
        else if (type == 4)
        {
            waveTweener = transform.DOPunchPosition(new Vector3(-max, max), time, 10, 0.0f, false).SetLoops(dir).OnComplete(() =>
            {
                isWaving = false;
            });
        }
    }
    bool isWaving = false;
    Tweener waveTweener;
    Sequence waveSequence;

    public void StopWave()
    {
        // Nothing is restored unless a wave was started, so calling this without a wave keeps the
        // current position.
        if (!isWaving)
            return;

        waveTweener.Kill();
        waveSequence.Kill();
        transform.localPosition = waveStartPos;
        isWaving = false;
    }

    Vector3 waveStartPos;

    public void SetHV(bool lr, bool ud)
    {
        Vector2 pv = GetComponent<RectTransform>().pivot;
        int rotz = 0;
        int roty = 0;

        // The flips that are on now, read from the rotation that an earlier call set.
        bool lrOn = transform.localEulerAngles.y == 180.0f || transform.localEulerAngles.y == -180.0f || transform.localEulerAngles.z == 180.0f || transform.localEulerAngles.z == -180.0f;
        bool udOn = transform.localEulerAngles.x == 180.0f || transform.localEulerAngles.x == -180.0f || transform.localEulerAngles.z == 180.0f || transform.localEulerAngles.z == -180.0f;

        // A flip that is not on yet mirrors the pivot so the sprite turns about the same point
        // instead of jumping.
        if (lr == true)
        {
            // The pivot is mirrored only when the flip state changes. For example, pivot (0.2,
            // 0.3) becomes (0.2, 0.7) on the first SetHV(true, false), stays there on a repeat
            // call, and returns to 0.3 on SetHV(false, false).
            if (!lrOn)
            {
                pv.y = 1.0f - pv.y;
            }
            roty = 180;
        }
        else
        {
            if (lrOn)
            {
                pv.y = 1.0f - pv.y;
            }
        }

        if (ud == true)
        {
            if (!udOn)
            {
                pv.x = 1.0f - pv.x;
            }
            rotz = 180;
        }
        else
        {
            if (udOn)
            {
                pv.x = 1.0f - pv.x;
            }
        }

        // The whole rotation is rebuilt from the two flags, so any other rotation is discarded. A
        // left-right flip is a 180-degree turn about y and an up-down flip a 180-degree turn about
        // x.
        transform.localEulerAngles = new Vector3(rotz, roty, 0.0f);

        GetComponent<RectTransform>().pivot = pv;
    }
    public void SetPos(float x, float y)
    {
        // Any running move is finished first so its tween cannot later overwrite the new position.
        moveTweener.Complete();
        isMoving = false;

        pos.x = x;
        pos.y = y;
        // Both CoordinateDef conversions are applied in the same order as SetMove, and the result
        // is placed at z 1.
        pos = CoordinateDef.FixedResolutionCoordinate(pos);
        pos = CoordinateDef.FixedCoordinate(pos);
        transform.localPosition = new Vector3(pos.x, pos.y, 1.0f);
    }
    Vector2 centerPos = new Vector2(0.0f, 0.0f);
    Vector2 pos = new Vector2(0.0f, 0.0f);

    bool centerFixFlag = true;
    public void SetCenterFix(float x, float y)
    {
        // Marks the pivot as fixed so later SetTexture calls do not recompute it from a pixel
        // centre.
        centerFixFlag = true;

        // 反転している場合は、反転も考慮する
        if (transform.localEulerAngles.x == 180.0f || transform.localEulerAngles.x == -180.0f)
        {
            x = 1 - x;
        }
        if (transform.localEulerAngles.y == 180.0f || transform.localEulerAngles.y == -180.0f)
        {
            y = 1 - y;
        }
        if (transform.localEulerAngles.z == 180.0f || transform.localEulerAngles.z == -180.0f)
        {
            x = 1 - x;
            y = 1 - y;
        }

        // 中心補正の無視．そのまま反映
        Vector2 fixPivot = new Vector2(x, y);
        GetComponent<RectTransform>().pivot = fixPivot;
    }

    /// <summary>
    /// 中心設定
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SetCenter(float x, float y)
    {
        centerPos = new Vector2(x, y);
        // The pixel centre is kept so SetTexture can recompute the pivot when the sprite size
        // changes.
        centerFixFlag = false;

        Vector2 fixCenter = centerPos;
        fixCenter = CoordinateDef.FixedResolutionCoordinate(fixCenter);
        // Without a sprite, the valid screen size serves as the reference size.
        float width = CoordinateDef.VaildWidth;
        float height = CoordinateDef.VaildHeight;
        if (sprite != null)
        {
            width = sprite.rect.width * CoordinateDef.ResolutionScale;
            height = sprite.rect.height * CoordinateDef.ResolutionScale;
        }

        // The centre is in pixels with y measured from the top, so y is flipped into the pivot's
        // bottom-up range; for example, a scaled centre (50, 25) on a 200 by 100 size gives pivot
        // (0.25, 0.75).
        Vector2 fixPivot = new Vector2(fixCenter.x / width, (height - fixCenter.y) / height);

        GetComponent<RectTransform>().pivot = fixPivot;
    }

    /// <summary>
    /// 表示非表示
    /// </summary>
    /// <param name="flag"></param>
    public void Show(bool flag)
    {
        // Hiding also stops every fade, wave, move and scale. Showing only restores alpha 1, and
        // neither branch changes the GameObject's active state.
        if (flag == false)
        {
            stopAllAction();
            color = new Color(color.r, color.g, color.b, 0);
        }
        else
        {
            color = new Color(color.r, color.g, color.b, 1);
        }
    }

    /// <summary>
    /// テクスチャセット
    /// </summary>
    /// <param name="name"></param>
    public void SetTexture(string name)
    {
        sprite = assetLoader.getSprite(name);
        if (sprite != null)
        {
            // The RectTransform takes the sprite's pixel size; if loading returns null, the
            // previous size is kept.
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }

        if (centerFixFlag == false)
            SetCenter(centerPos.x, centerPos.y);
    }

    /// <summary>
    /// テクスチャ引数から
    /// </summary>
    /// <param name="sp"></param>
    public void SetTextureFromSprite(Sprite sp)
    {
        sprite = sp;

        // Unlike SetTexture, this does not reapply a pixel centre set by SetCenter.
        rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }


    // コルーチンハンドル系
    Coroutine fadeCor = null;
    Coroutine fadeCorSub = null;

    /// <summary>
    /// 動作中全部止める
    /// </summary>
    public void stopAllAction()
    {
        if (fadeCor != null)
        {
            StopCoroutine(fadeCor);
            fadeCor = null;
        }

        if (fadeCorSub != null)
        {
            StopCoroutine(fadeCorSub);
            fadeCorSub = null;
        }

        // StopWave puts the sprite back where the wave started; Complete jumps the other tweens
        // to their end state instead of leaving them partway.
        StopWave();

        scaleTweener.Complete();
        isScaling = false;

        moveTweener.Complete();
        isMoving = false;
    }

    public bool isAction()
    {
        // Each handle or flag is cleared when its action ends, so this stays true while any fade,
        // wave, scale or move is running.
        if (fadeCor != null)
            return true;

        if (fadeCorSub != null)
            return true;

        if (isWaving)
            return true;

        if (isScaling)
            return true;

        if (isMoving)
            return true;

        return false;
    }

    /// <summary>
    /// フェードイン
    /// </summary>
    public void FadeIn(int type, float time, float goalRate = 100.0f)
    {
        // Any earlier fade is stopped first so two coroutines never drive alpha at once.
        if (fadeCor != null)
        {
            StopCoroutine(fadeCor);
            fadeCor = null;
        }

        if (fadeCorSub != null)
        {
            StopCoroutine(fadeCorSub);
            fadeCorSub = null;
        }

        // The object is activated because Unity cannot start coroutines on an inactive GameObject.
        gameObject.SetActive(true);

        if (type == (int)FadeType.TvNoise)
        {
            fadeCorSub = StartCoroutine(doFadeType43(true, time));
        }

        // goalRate is a percentage; for example, 50 becomes an alpha target of 0.5.
        fadeCor = StartCoroutine(doFadeType0(true, time, goalRate / 100.0f));
    }

    /// <summary>
    /// フェードアウト
    /// </summary>
    public void FadeOut(int type, float time, float goalRate = 0.0f)
    {
        if (fadeCor != null)
        {
            StopCoroutine(fadeCor);
            fadeCor = null;
        }

        if (fadeCorSub != null)
        {
            StopCoroutine(fadeCorSub);
            fadeCorSub = null;
        }

        gameObject.SetActive(true);

        if (type == (int)FadeType.TvNoise)
        {
            fadeCorSub = StartCoroutine(doFadeType43(false, time));
        }

        fadeCor = StartCoroutine(doFadeType0(false, time, goalRate / 100.0f));
    }

    IEnumerator doFadeType43(bool isIn, float time)
    {
        // The total duration is kept while time counts down by the frame delta, so time /
        // timeRange falls from 1 towards 0.
        float timeRange = time;
        if (isIn)
        {
            material.SetFloat("_Shift", 2.5f);
            material.SetFloat("_Interval", 5.0f);
        }
        else
        {
            material.SetFloat("_Shift", 0.0f);
            material.SetFloat("_Interval", 1.0f);
        }
        // Fading in moves _Shift from 2.5 to 0 and _Interval from 5 to 1; fading out runs the
        // other way.
        while (time > 0)
        {
            if (isIn)
            {
                material.SetFloat("_Shift", 2.5f * time / timeRange);
                material.SetFloat("_Interval", 1.0f + 4.0f * time / timeRange);
            }
            else
            {
                material.SetFloat("_Shift", 2.5f - 2.5f * time / timeRange);
                material.SetFloat("_Interval", 5.0f - 4.0f * time / timeRange);
            }

            time -= Time.deltaTime;

            yield return null;
        }


        // Final values are set explicitly because the loop stops before time reaches 0. A fade-out
        // ends at 1 and 3 here rather than at the loop's end values.
        if (isIn)
        {
            material.SetFloat("_Shift", 0.0f);
            material.SetFloat("_Interval", 1.0f);
        }
        else
        {
            material.SetFloat("_Shift", 1.0f);
            material.SetFloat("_Interval", 3.0f);
        }

        // Clearing the handle lets isAction report the effect as finished.
        fadeCorSub = null;

        yield break;
    }

    /// <summary>
    /// フェードタイプ「通常」
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator doFadeType0(bool isIn, float time, float goalRate)
    {
        // αで指定する
        if (time <= 0)
        {
            // A zero or negative duration sets the goal alpha at once.
            color = new Color(color.r, color.g, color.b, goalRate);
            yield break;
        }

        float alpha = color.a;
        float fixAlpha = 0;
        if (isIn == true)
        {
            color = new Color(color.r, color.g, color.b, 0.0f);
            alpha = 0.0f;
            // The step is alpha per second. A fade-in always starts from 0, while a fade-out
            // starts from the current alpha; for example, going from 1 to 0 over 2 seconds gives
            // -0.5 per second.
            fixAlpha = goalRate / time;
        }
        else
        {
            fixAlpha = (goalRate - alpha) / time;
        }

        // One frame passes before the first step.
        yield return null;

        while (true)
        {
            // The loop exits once alpha reaches or passes the goal, and the line after the loop
            // snaps any overshoot to the exact goal.
            alpha += (fixAlpha * Time.deltaTime);
            color = new Color(color.r, color.g, color.b, alpha);
            if (isIn)
            {
                // イン系の場合、強制変更入る
                if (alpha >= goalRate)
                    break;
            }
            else
            {
                // アウトの場合、強制変更入る
                if (alpha <= goalRate)
                    break;
            }

            yield return null;
        }

        color = new Color(color.r, color.g, color.b, goalRate);
        fadeCor = null;

        yield break;
    }

    bool isScaling = false;
    Tweener scaleTweener;

    public void SetScale(float scalex, float scaley, float time)
    {
        // Any earlier scale is finished at its end value before a new one starts.
        scaleTweener.Complete();

        if (time <= 0)
        {
            transform.localScale = new Vector3(scalex, scaley, 1.0f);
            return;
        }

        isScaling = true;
        scaleTweener = transform.DOScale(new Vector3(scalex,scaley,1.0f), time).OnComplete(() =>
        {
            isScaling = false;
        });
    }

    bool isMoving = false;
    Tweener moveTweener;

    public void SetMove(int type, float x, float y, float time)
    {
        moveTweener.Complete();

        Vector2 fix = new Vector2(x, y);
        fix = CoordinateDef.FixedResolutionCoordinate(fix);
        fix = CoordinateDef.FixedCoordinate(fix);

        if (time <= 0)
        {
            transform.localPosition = new Vector3(fix.x, fix.y, 1.0f);
            return;
        }

        isMoving = true;
        // Type 0 passes Ease.Unset, leaving the easing to DOTween's default; every other type
        // moves at constant speed.
        if (type == 0)
        {
            moveTweener = transform.DOLocalMove(new Vector3(fix.x, fix.y, 1.0f), time).SetEase(Ease.Unset).OnComplete(() =>
            {
                isMoving = false;
            });
        }
        else
        {
            moveTweener = transform.DOLocalMove(new Vector3(fix.x, fix.y, 1.0f), time).SetEase(Ease.Linear).OnComplete(() =>
            {
                isMoving = false;
            });
        }
    }

    public void SetMoveAdd(int type, float x, float y, float time)
    {
        moveTweener.Complete();

        // The offset is relative. y is negated so a positive y moves the sprite down, only the
        // resolution conversion is applied, and the result is added to the current local position;
        // for example, current (100, 50) with an unscaled offset (10, 20) targets (110, 30).
        Vector2 fix = new Vector2(x, -y);
        Vector2 current = new Vector2(transform.localPosition.x, transform.localPosition.y);
        fix = CoordinateDef.FixedResolutionCoordinate(fix);
        fix = fix + current;

        if (time <= 0)
        {
            transform.localPosition = new Vector3(fix.x, fix.y, 1.0f);
            return;
        }

        isMoving = true;
        if (type == 0)
        {
            moveTweener = transform.DOLocalMove(new Vector3(fix.x, fix.y, 1.0f), time).SetEase(Ease.Unset).OnComplete(() =>
            {
                isMoving = false;
            });
        }
        else
        {
            moveTweener = transform.DOLocalMove(new Vector3(fix.x, fix.y, 1.0f), time).SetEase(Ease.Linear).OnComplete(() =>
            {
                isMoving = false;
            });
        }
    }

    /// <summary>
    /// アンカー
    /// </summary>
    /// <param name="type"></param>
    public void setAnchor(spriteBase.AnchorType type)
    {
        RectTransform trans = GetComponent<RectTransform>();

        // Both anchors are set to the same point: vertically in the middle, and horizontally at
        // the centre, left edge or right edge of the parent.
        switch (type)
        {
            case AnchorType.Middle:
                trans.anchorMin = new Vector2(0.5f, 0.5f);
                trans.anchorMax = new Vector2(0.5f, 0.5f);
                break;

            case AnchorType.LeftMiddle:
                trans.anchorMin = new Vector2(0, 0.5f);
                trans.anchorMax = new Vector2(0, 0.5f);
                break;

            case AnchorType.RightMiddle:
                trans.anchorMin = new Vector2(1, 0.5f);
                trans.anchorMax = new Vector2(1, 0.5f);
                break;
        }
    }
}
