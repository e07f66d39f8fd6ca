/*
 * Plain data model holding one boolean, IsEmailSent.
 */
using System;

namespace Fenlanex
{
    public class UploadDocumentResponseModel
    {
        public Boolean IsEmailSent { get; set; }
    }
}
