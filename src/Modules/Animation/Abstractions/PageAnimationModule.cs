/*
 * Base component for page animations: Play runs the subclass's OnPlay between optional start and
 * complete callbacks.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Modules.Animation.Abstractions
{
    public abstract class PageAnimationModule : MonoBehaviour, IPageAnimationModule
    {
        protected abstract Task OnPlay();

        public async Task Play(Action? onStart, Action? onComplete)
        {
            onStart?.Invoke();
            await OnPlay();
            // Not reached if OnPlay faults, because the exception propagates from the await.
            onComplete?.Invoke();
        }
    }
}
