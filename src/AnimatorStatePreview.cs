/*
 * Keeps one shared index into a list of Animator state names and a parallel list of clips, and
 * plays the state at that index on the target Animator, either directly or with a cross-fade. Step
 * shifts the index and returns the name at the new position. Each read wraps or clamps the index
 * to the length of the list being read, and an empty list yields an empty name or a null clip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画状态预览
/// </summary>
public class AnimatorStatePreview : MonoBehaviour
{
    /// <summary>
    /// 当前播放的动画
    /// </summary>
    public int currentStateIndex;
    public Animator targetAnimator;
    public bool loopStateList = true;
    public List<string> stateNameList = new List<string>();
    public List<AnimationClip> animationClips = new List<AnimationClip>();
    public float crossfadeTime = 0.5f;

    public void PlayState(int offset = 0)
    {
        PlayState(Step(offset));
    }

    /// <summary>
    /// 播放名字为stateName的状态
    /// </summary>
    /// <param name="stateName">状态名</param>
    public void PlayState(string stateName)
    {
        targetAnimator.Play(stateName);
    }

    /// <summary>
    /// 交叉淡入淡出
    /// </summary>
    public void CrossState(float transitionDuration, int offset = 0)
    {
        CrossState(Step(offset), transitionDuration);
    }

    public void CrossState(string stateName, float transitionDuration)
    {
        targetAnimator.CrossFade(stateName, transitionDuration);
    }

    public string Step(int offset = 0)
    {
        // The offset is added to the stored index, so the move persists between calls; an offset
        // of zero just re-reads the current state.
        currentStateIndex += offset;
        return GetCurrentStateName();
    }

    /// <summary>
    /// 获取当前状态名
    /// </summary>
    public string GetCurrentStateName()
    {
        //当前状态列表中有内容
        if (stateNameList.Count > 0)
        {
            ClampIndex(stateNameList.Count);
            return stateNameList[currentStateIndex];
        }
        return string.Empty;
    }

    /// <summary>
    /// 限制索引范围
    /// </summary>
    private void ClampIndex(int length)
    {
        // When looping, the index wraps: with length 3, index -4 becomes -1 and then 2, and index
        // 5 becomes 2. Otherwise index -4 becomes 0 and index 5 becomes 2.
        if (loopStateList)
        {
            while (currentStateIndex < 0 && length > 0)
            {
                currentStateIndex += length;
            }
            currentStateIndex %= length;
        }
        else
        {
            currentStateIndex = Mathf.Clamp(currentStateIndex, 0, length - 1);
        }
    }

    /// <summary>
    /// 获取当前状态的动画片段
    /// </summary>
    public AnimationClip GetCurrentStateClip()
    {
        //当前状态列表中有内容
        if (animationClips.Count > 0)
        {
            // The clip list is checked against its own count, and the result is written back to
            // the shared index. With five names, three clips and looping on, an index of 4 becomes
            // 1 for both lists.
            ClampIndex(animationClips.Count);
            return animationClips[currentStateIndex];
        }
        return null;
    }


    /// <summary>
    /// 获取文件名，带扩展名
    /// </summary>
    private static string GetFileName(string source)
    {
        if (source.LastIndexOf("/") != -1)
        {
            source = source.Substring(source.LastIndexOf("/") + 1);
        }
        else if (source.LastIndexOf("\\") != -1)
        {
            source = source.Substring(source.LastIndexOf("\\") + 1);
        }
        return source;
    }
}
