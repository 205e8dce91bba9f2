/*
 * Turns a page's open and close into animations played by two modules assigned in the Inspector.
 * OnOpen and OnClose are sealed, so subclasses react through the start and complete hooks instead.
 */
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Modules.Animation.Abstractions
{
    public abstract class AnimatedPage : Page
    {
        [Header("Animation Modules")]
        [SerializeField] private PageAnimationModule openAnimation;
        [SerializeField] private PageAnimationModule closeAnimation;

        public sealed override Task OnOpen()
        {
            // The returned task completes only after the start hook, the animation and the
            // complete hook have all run, in that order.
            return openAnimation.Play(OnOpenAnimationStart, OnOpenAnimationComplete);
        }

        protected virtual void OnOpenAnimationStart() { }
        protected virtual void OnOpenAnimationComplete() { }

        public sealed override Task OnClose()
        {
            return closeAnimation.Play(OnCloseAnimationStart, OnCloseAnimationComplete);
        }

        protected virtual void OnCloseAnimationStart() { }
        protected virtual void OnCloseAnimationComplete() { }
    }
}
