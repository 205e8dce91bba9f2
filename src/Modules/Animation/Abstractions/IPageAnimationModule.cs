/*
 * Declares an animation that runs optional callbacks around awaitable playback.
 */
using System;
using System.Threading.Tasks;

namespace Mosaic.Pages.Runtime.Modules.Animation.Abstractions
{
    public interface IPageAnimationModule
    {
        Task Play(Action? onStart, Action? onComplete);
    }
}
