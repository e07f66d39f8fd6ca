/*
 * Turns plain values into operation event arguments and raises them through a handler the caller
 * passes in, using the lazily created shared instance as sender. No state is kept between calls;
 * each method builds fresh arguments and invokes the delegate at once.
 */
using System;

namespace FenlaNex
{
    public class EventInvoke
    {

        static EventInvoke instance;
        public static EventInvoke Instance
        {

            get
            {

                if (instance == null)
                {
                    instance = new EventInvoke();
                }
                return instance;

            }

        }

        public void SetViewModelEventArg(EventHandler<OperationEventArgs> OpeartaionEvent, string message, int operationValue, int result)
        {

            var e = new OperationEventArgs
            {
                Message = message,
                Opeartaion = operationValue,
                Result = result
            };

            // A null handler throws NullReferenceException here, since the delegate is called
            // without a check.
            OpeartaionEvent(this, e);

        }

        public void SetViewModelDashboardEventArg(EventHandler<DashbordOpeartaionEventArgs> opeartaionEvent, string message, int result, int serviceNameCode)
        {

            var e = new DashbordOpeartaionEventArgs
            {
                Message = message,
                Result = result,
                ServiceNameCode = serviceNameCode
            };

            opeartaionEvent(this, e);

        }

    }
}
