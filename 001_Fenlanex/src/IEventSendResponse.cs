/*
 * Contract for types that raise response codes through an EventSendResponse event.
 */
using System;
namespace FenlaNex
{
    public interface IEventSendResponse
    {
        event EventHandler<ResponseCodeEventArgs> EventSendResponse;
    }
}
