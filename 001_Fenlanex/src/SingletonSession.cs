/*
 * Keeps one shared session object holding sign-up data, user id and email, created on first access
 * to Instance; the private constructor leaves Instance as the only way to get it.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace FenlaNex
{
    public class SingletonSession
    {
        static SingletonSession instance = null;

        public SignUpModel SessionSignUpModel { get; set; } = new SignUpModel();
       
        private SingletonSession()
        {
        }

        public string UserId { get; set; }

        public string EmailAddress { get; set; }

        public static SingletonSession Instance
        {
            get
            {
                // The first read creates the object, and later reads return that same one, so
                // values set through any caller are seen by all others.
                if (instance == null)
                {
                    instance = new SingletonSession();
                }
                return instance;
            }
        }
    }
}
