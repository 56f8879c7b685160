/*
 * Decides when to ask the user to rate the app through one lazily created shared instance. Its
 * state is loaded from Settings on first access and written back on every change, so it survives
 * restarts. Callers report activity with RegisterEvent and read MustBeDisplayed. After showing the
 * prompt they call Displayed, or they call StopRequesting to silence it for good. While the flag
 * is set or requests are stopped, events are ignored.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Helpers;
using System;
using System.Globalization;

namespace RalleLia.BL
{
    public class RateStatus
    {
        //Parameters
        public static long DEFAULT_EVENT_COUNT = 50;

        //PROPERTIES
        public bool MustBeDisplayed
        {
            get
            {
                return _mustBeDisplayed;
            }
        }

        //Local Vars
        private long _eventsRemainingToShow;
        private bool _mustBeDisplayed;

        private static RateStatus _instance;
        private DateTime _nextDayRequest;

        private bool _stopRequesting;

        public static RateStatus Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RateStatus();
                    _instance._isLoaded = false;
                    _instance.Load();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Picks the wait before the next prompt. Random.Next's upper bound is exclusive, so the
        /// result lies between 90 and 179 days, and 90 is kept if the call throws.
        /// </summary>
        private int GetDaysRequestAgain()
        {
            int numberDays = 90;

            try
            {
                numberDays = new Random().Next(90, 180);
            }
            catch
            {

            }

            return numberDays;


        }

        bool _isLoaded;

        public void RegisterEvent(long numberEvents)
        {
            if (!_isLoaded) return;

            if (_stopRequesting) return;
            if (_mustBeDisplayed) return;

            // The count is clamped at zero, so reporting 5 events with 3 left gives 0, not -2.
            _eventsRemainingToShow -= numberEvents;
            if (_eventsRemainingToShow < 0)
            {
                _eventsRemainingToShow = 0;
            }
            RalleLia.Helpers.Settings.RateEventsRemaining = _eventsRemainingToShow;


            // Reaching zero triggers the prompt only once the scheduled date has passed; until
            // then the count stays at 0 and every later event repeats this check. When it triggers
            // with, say, 120 days drawn, the next prompt is scheduled 120 days from now and the
            // count is reset to DEFAULT_EVENT_COUNT.
            if (_eventsRemainingToShow == 0 && DateTime.Now > _instance._nextDayRequest)
            {
                _nextDayRequest = DateTime.Now.AddDays(GetDaysRequestAgain());
                _mustBeDisplayed = true;
                _eventsRemainingToShow = DEFAULT_EVENT_COUNT;

                Helpers.Settings.RateMustDisplay = _mustBeDisplayed;
                Helpers.Settings.RateNextDateDisplay = _nextDayRequest.ToString("yyyyMMddHHmmss");
                Helpers.Settings.RateEventsRemaining = _eventsRemainingToShow;
            }
        }

        public void StopRequesting()
        {
            _stopRequesting = true;
            RalleLia.Helpers.Settings.RateStopRequesting = _stopRequesting;
        }

        public void Displayed()
        {
            _mustBeDisplayed = false;
            RalleLia.Helpers.Settings.RateMustDisplay = _mustBeDisplayed;
        }

        private void Load()
        {
            _stopRequesting = RalleLia.Helpers.Settings.RateStopRequesting;
            _mustBeDisplayed = RalleLia.Helpers.Settings.RateMustDisplay;
            _eventsRemainingToShow = RalleLia.Helpers.Settings.RateEventsRemaining;
            try
            {
                _nextDayRequest = DateTime.ParseExact(Helpers.Settings.RateNextDateDisplay, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
            catch
            {
                _nextDayRequest = DateTime.Now; //Doesnt matter. it will be override when is needed.
            }

            _isLoaded = true;
        }
    }

}
