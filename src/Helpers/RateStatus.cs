using RalleLia.Models.Enums;
using System;

namespace RalleLia.Helpers
{
    public class RateStatus
    {
        private long _eventsRemainingToShow;
        private bool _mustBeDisplayed = false; //Flag que indica si se tiene que mostrar el mensaje de petición de valoración mediante el Pop-up correspondiente de la App
        private static RateStatus _instance = null;
        private DateTime _nextDayRequest;
        private bool _stopRequesting = false;
        private bool _isLoaded = false;

        public bool MustBeDisplayed
        {
            get
            {
                return _mustBeDisplayed;
            }
        }

        public static RateStatus Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RateStatus();
                    _instance._isLoaded = false; //Esperar a que la App esté totalmente cargada para no interferir con el proceso de carga
                    _instance.Load();
                }


                return _instance;
            }
        }

        private int GetDaysRequestAgain()
        {
            int daysToAdd = 90;

            try { daysToAdd = new Random().Next(90, 180); }
            catch { }

            return daysToAdd;
        }
        public void RegisterEvent(long numberEvents)
        {
            if(_isLoaded == false)
            {
                //La aplicación aún no ha terminado de cargar, no hago nada para no interferir con el proceso de carga
                return;
            }

            if (_stopRequesting == true)
            {
                //No se tiene que mostrar más mensajes de petición de valoración
                return;
            }

            if (_mustBeDisplayed == true)
            {
                //La bandera ya está activa, no hay que hacer nada más
                return;
            }

            if (SessionData.LoggedUser?.Role != ERole.Manager)
            {
                //Solo se efectua sobre usuarios que sean managers
                return;
            }

            //Voy descontando el número de eventos que tengo que esperar para mostrar el Pop-up para valorar la App
            _eventsRemainingToShow = _eventsRemainingToShow - numberEvents;
            if (_eventsRemainingToShow < 0)
            {
                _eventsRemainingToShow = 0;
            }

            SessionData.RateEventsRemaining = _eventsRemainingToShow;

            if (_eventsRemainingToShow == 0 && DateTime.Now > _instance._nextDayRequest)
            {
                //Activo la bandera porque se ha llegado al punto en el que se tiene que mostrar el Pop-up
                _nextDayRequest = System.DateTime.Now.AddDays(GetDaysRequestAgain());

                _mustBeDisplayed = true;

                //Recargo con el número inicial de eventos antes de mostrar el mensaje, ya que se ha cumplido la condición del siguiente día
                _eventsRemainingToShow = Startup.DEFAULT_EVENT_COUNT;

                SessionData.RateMustBeDisplay = _mustBeDisplayed;
                SessionData.RateNextDateDisplay = _nextDayRequest.ToString("yyyyMMddHHmmss");
                SessionData.RateEventsRemaining = _eventsRemainingToShow;
            }

        }

        public void StopRequesting()
        {
            //Se activa la bandera para no mostrar más Pop-up de petición de valoración
            _stopRequesting = true;
            SessionData.RateStopRequesting = _stopRequesting;
        }

        public void Displayed()
        {
            //Se deshabilita la bandera de aviso porque se ha mostrado en la App
            _mustBeDisplayed = false;
            SessionData.RateMustBeDisplay = _mustBeDisplayed;
        }

        private void Load()
        {
            //Cargo datos en memoria
            _stopRequesting = SessionData.RateStopRequesting;
            _mustBeDisplayed = SessionData.RateMustBeDisplay;
            _eventsRemainingToShow = SessionData.RateEventsRemaining;
            try
            {
                _nextDayRequest = DateTime.ParseExact(SessionData.RateNextDateDisplay, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                _nextDayRequest = System.DateTime.Now;
                SessionData.RateNextDateDisplay = _nextDayRequest.ToString("yyyyMMddHHmmss");
            }

            _isLoaded = true;
        }
    }
}
