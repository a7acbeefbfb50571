using System;
using Microsoft.Xna.Framework;
using GostyCode.MonoGame.Runtime;

namespace SuperMadoPaf.GostyEngine.Utils
{
    /// <summary>
    /// Timer para cuenta atrás.
    /// </summary>
    public class GameTimer
    {
        /// <summary>
        /// Remaining time; it counts down and can go below zero by up to one frame before TimeOver
        /// is set.
        /// </summary>
        private TimeSpan timerSpan;
        public TimeSpan ActualTime { get { return timerSpan; } }
        public double TimeSet { get; private set; }
        public bool TimeOver { get; private set; }
        public bool TimeStopped { get; private set; }
        /// <summary>
        /// A new timer starts running at once, since SetTimerSeconds clears TimeStopped.
        /// </summary>
        public GameTimer(double time)
        {
            SetTimerSeconds(time);
        }

        /// <summary>
        /// Actualiza el contador.
        /// </summary>
        /// <param name="renderContext"></param>
        public void Update(RenderContext renderContext)
        {
            // TimeOver is set one Update after the time goes negative, so expiry lags by a frame;
            // exactly zero still counts down once more.
            if(timerSpan < TimeSpan.Zero && !TimeOver)
            {
                TimeOver = true;
            }
            else if (!TimeStopped && !TimeOver)
            {
                timerSpan -= renderContext.GameTime.ElapsedGameTime;
            }
        }

        /// <summary>
        /// Reanudar el contador.
        /// </summary>
        public void Resume()
        {
            // Resume does nothing once the time is over; call Reset or SetTimerSeconds first.
            if(!TimeOver && TimeStopped)
            {
                TimeStopped = false;
            }
        }

        /// <summary>
        /// Pausar el contador.
        /// </summary>
        public void Pause()
        {
            if(!TimeOver)
            {
                TimeStopped = true;
            }
        }

        /// <summary>
        /// Fijar la cuenta en segundos.
        /// </summary>
        /// <param name="time"></param>
        public void SetTimerSeconds(double time)
        {
            // Starts the count running, unlike Reset which leaves it paused.
            timerSpan = TimeSpan.FromSeconds(time);

            TimeOver = false;
            TimeStopped = false;
            TimeSet = time;
        }

        /// <summary>
        /// Reseteara los valores y parará el contador.
        /// </summary>
        public void Reset()
        {
            TimeOver = false;
            // Reset leaves the timer stopped, so callers must Resume to restart it.
            TimeStopped = true;
            timerSpan = TimeSpan.FromSeconds(TimeSet); // Reseteamos.
        }

        /// <summary>
        /// Devolvera los segundos restantes en un formato de dos digitos.
        /// </summary>
        /// <returns></returns>
        public string ShowTime()
        {
            // Only the seconds field is shown, so a span of 75 s displays as 15.
            return string.Format("{0:ss}", timerSpan);
        }
    }
}
