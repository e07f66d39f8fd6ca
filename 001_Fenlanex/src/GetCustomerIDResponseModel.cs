/*
 * Plain data model whose only member is the boolean IsEmailSent.
 */
using System;

namespace Fenlanex
{
    public class GetCustomerIDResponseModel
    {
        public Boolean IsEmailSent { get; set; }
    }
}
