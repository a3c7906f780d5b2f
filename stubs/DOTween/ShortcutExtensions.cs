// Stands in for DOTween's shortcut extensions (DOMove/DOScale/DOFade/...) on the UnityEngine stand-in's types.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object o, Func<Vector3> get, Action<Vector3> set, float d, params Vector3[] to) => new Tweener(o, get, set, d, to);

        static Tweener Fl(UnityEngine.Object o, Func<float> get, Action<float> set, float end, float d) =>
            To(o, () => new Vector3(get(), 0, 0), v => set(v.x), d, new Vector3(end, 0, 0));

        // One axis (x, or y when y is true) of a vector property, leaving the others live.
        static Tweener Axis(UnityEngine.Object o, Func<Vector3> get, Action<Vector3> set, bool y, float end, float d) =>
            Fl(o, () => y ? get().y : get().x, f => { var v = get(); if (y) v.y = f; else v.x = f; set(v); }, end, d);

        public static Tweener DOMove(this Transform t, Vector3 end, float d, bool snapping = false) => To(t, () => t.position, v => t.position = v, d, end);
        /// <summary>
        /// Snapping is ignored here, whereas DOTween rounds the values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOMoveX(this Transform t, float end, float d, bool snapping = false) => Axis(t, () => t.position, v => t.position = v, false, end, d);
        public static Tweener DOMoveY(this Transform t, float end, float d, bool snapping = false) => Axis(t, () => t.position, v => t.position = v, true, end, d);
        public static Tweener DOLocalMoveX(this Transform t, float end, float d, bool snapping = false) => Axis(t, () => t.localPosition, v => t.localPosition = v, false, end, d);
        public static Tweener DOLocalMoveY(this Transform t, float end, float d, bool snapping = false) => Axis(t, () => t.localPosition, v => t.localPosition = v, true, end, d);
        public static Tweener DOScale(this Transform t, Vector3 end, float d) => To(t, () => t.localScale, v => t.localScale = v, d, end);
        public static Tweener DOScale(this Transform t, float end, float d) => t.DOScale(new Vector3(end, end, end), d);
        public static Tweener DOScaleX(this Transform t, float end, float d) => Axis(t, () => t.localScale, v => t.localScale = v, false, end, d);
        public static Tweener DOScaleY(this Transform t, float end, float d) => Axis(t, () => t.localScale, v => t.localScale = v, true, end, d);
        /// <summary>
        /// Euler angles are blended component by component here, so going from 350 to 10 on z turns
        /// back through 340 degrees. DOTween's default rotate mode takes the shortest way, 20
        /// degrees.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float d) => To(t, () => t.eulerAngles, v => t.eulerAngles = v, d, end);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d) => To(t, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v), d, end);
        /// <summary>
        /// Each point gets an equal share of the duration here, whatever its segment's length,
        /// while DOTween moves along a path at even speed by length; resolution and path mode are
        /// ignored.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float d, PathType pathType, PathMode pathMode, int resolution = 10) =>
            To(t, () => t.position, v => t.position = v, d, path);

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float d) => To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, d, end);
        public static Tweener DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false) => Axis(t, () => t.anchoredPosition, v => t.anchoredPosition = v, false, end, d);
        public static Tweener DOAnchorPosY(this RectTransform t, float end, float d, bool snapping = false) => Axis(t, () => t.anchoredPosition, v => t.anchoredPosition = v, true, end, d);

        public static Tweener DOFade(this Graphic g, float end, float d) => Fl(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, end, d);
        public static Tweener DOFade(this SpriteRenderer s, float end, float d) => Fl(s, () => s.color.a, a => { var c = s.color; c.a = a; s.color = c; }, end, d);
        public static Tweener DOFade(this CanvasGroup g, float end, float d) => Fl(g, () => g.alpha, a => g.alpha = a, end, d);
    }
}
