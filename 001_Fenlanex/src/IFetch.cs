/*
 * Fetch contract returning either a list or a single T; the new() constraint lets implementations
 * create T instances.
 */
using System.Collections.Generic;
namespace FenlaNex
{
    public interface IFetch
    {
        List<T> Execute<T>(IDatabaseconnection _Idatabaseconnection) where T:new();
        T ExecuteSingle<T>(IDatabaseconnection _Idatabaseconnection) where T : new();
    }
}
