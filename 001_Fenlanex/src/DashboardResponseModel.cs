using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the entire FENLANEX Dashboard. Both the model the Agreement as well
    //the knowledge center (aka Help Library) that is integral to the workflow.
    public class DashboardResponseModel
    {
        /// <summary>
        /// Wrapper for a single dashboard response; either nested object is null when its JSON key
        /// is absent.
        /// </summary>
        public DashboardResponseModel()
        {
        }
        //Dashboard information.
		[JsonProperty("AuthenticateAppUserResponse")]
		public AuthenticateAppUserResponse AuthenticateUserResponse { get; set; }

		//Knowledge center information.
		[JsonProperty("KnowledgeCenterResponse")]
		public KnowledgeCenterResponse KnowledgeCenterResponse{ get; set; }
    }
}
