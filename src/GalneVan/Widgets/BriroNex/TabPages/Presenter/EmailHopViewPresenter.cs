/*
 * Turns the raw text of an email header into a list of relay hops. GetIP splits the header into
 * lines with getLines, which rejoins tab-folded lines. It then finds each Received or X-Received
 * line whose text starts with "by" or "from", and takes that line's first IPv4-style address (or
 * the name before "with") and its date. It returns these as "address__time" strings in header
 * order, top first, and reports a destination domain through its out parameter. GetData then pairs
 * neighbouring strings from the bottom of the header upward into EmailHopDetails objects, and
 * GetOriginatingEntry can afterwards put a hop built from the X-Originating-IP header in front.
 * Most methods catch and log their own exceptions through MainUserControl.LogError, so a bad line
 * gives a shorter result rather than an error.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    class EmailHopViewPresenter : ViewPresenter
    {

        #region private Variables

        /// <summary>
        /// Source name that every LogError call in this class passes along with the method name.
        /// </summary>
        private const string CLASS_NAME = "EmailHopViewPresenter";

        #endregion private Variables

        #region Constants

        /// <summary>
        /// Header-name prefixes, already lowercase, that GetIP tests with StartsWith against a
        /// lowercased line; the "=" forms are checked alongside the ":" forms.
        /// </summary>
        internal const string RECEIVED = "received:";
        internal const string X_RECEIVED = "x-received:";
        internal const string RECEIVED2 = "received=";
        internal const string x_RECEIVED2 = "x-received=";
        /// <summary>
        /// First words looked for once the header name has been trimmed off; BY is also removed
        /// from matched destination text.
        /// </summary>
        internal const string BY = "by";
        internal const string FROM = "from";

        /// <summary>
        /// Prefix-plus-word forms: GetIP_old looks for them with Contains, GetIpAlternateName
        /// strips them from a name, and three of them are also in EmailTags.
        /// </summary>
        internal const string RECIVED_BY = "received: by";
        internal const string RECIVED_BY2 = "received=by";
        internal const string X_RECIVED_BY = "x-received: by";
        internal const string X_RECIVED_BY2 = "x-received=by";
        internal const string RECIVED_FROM = "received: from";
        internal const string RECIVED_FROM2 = "received=from";
        internal const string X_RECIVED_FROM2 = "x-received=from";
        internal const string X_RECIVED_FROM = "x-received: from";
        /// <summary>
        /// Mixed case, unlike the other constants: GetOriginatingEntry matches it case-sensitively
        /// against the raw header, while EmailTags comparisons lowercase it.
        /// </summary>
        internal const string X_ORIGINATING_IP = "X-Originating-IP:";
        /// <summary>
        /// Text before this word is taken as a host name by GetIpAlternateName and
        /// GetDestinationAlternateName.
        /// </summary>
        internal const string WITH_TAG = "with";

        #endregion Constants

        /// <summary>
        /// Header names whose presence on a line ends the gathering of continuation lines in GetIP
        /// and GetIP_old (see ContainsEmailTag); both sides are lowercased before comparing, so the
        /// mixed case and the repeated entries make no difference.
        /// </summary>
        private string[] EmailTags;

        /// <summary>
        /// One hop: sending address, receiving address or name, and time text; GetData upper-cases
        /// each value and leaves a field null when its source text was empty.
        /// </summary>
        internal class EmailHopDetails
        {
            internal string SourceIP;
            internal string DestinationIP;
            internal string Time;
        }

        #region Constructor

        public EmailHopViewPresenter()
        {
            // The Received by/from forms are included so that the next Received header stops the
            // current one from absorbing it as a continuation line.
            EmailTags = new string[] {RECIVED_BY,
                                      X_RECIVED_BY,
                                      RECIVED_FROM,
                                      "Received-SPF:",
                                      "Authentication-Results:",
                                      "delivered-to:",
                                      "return-path:", 
                                      "from:", "to:", 
                                      "Subject:", 
                                      "date:", 
                                      "cc:", 
                                      "bcc:", 
                                      "message-id:", 
                                      "MIME-Version:", 
                                      "Content-Type:", 
                                      "Content-Length:", 
                                      "X-Mailer:", 
                                      "Thread-Index:", 
                                      "Content-Language:", 
                                      "Content-Transfer-Encoding:",
                                      "Delivered-To:",
                                      "Sent:",
                                      "Posted By:",
                                      "X-Apparently-To:",
                                      "X-YMailISG:",
                                      X_ORIGINATING_IP,
                                      "Content-Transfer-Encoding:",
                                      "DKIM-Signature:",  
                                      "x-mimeole:"};
        }


        #endregion Constructor

        /// <summary>
        /// Builds hop objects from GetIP's "address__time" strings, which are in header order, top
        /// first. The loop walks up from the last entry: entry i is the source, entry i-1 the
        /// destination, and the hop takes the destination entry's time. For [A__t1, B__t2, C__t3]
        /// the result is C→B at t2, then B→A at t1, so n entries give n-1 hops. A single entry
        /// gives one hop from it to DestinationDomainName, and an empty list gives an empty result.
        /// </summary>
        internal void GetData(ArrayList p_IPList,
                              string DestinationDomainName,
                              out ArrayList emailHopDetails)
        {
            int iTotalCountOfIPInEMail = 0;
            string DestinationIP = string.Empty;
            string SourceIP = string.Empty;
            string Time = string.Empty;
            string tempDestIP = string.Empty;
            string tempSourceIP = string.Empty;
            DateTime previousTime = DateTime.MinValue;
            DateTime currentTime = DateTime.MinValue;
            string[] arrayIP = null;
            EmailHopDetails objEmailHopDetails = null;

            // Stays null only when p_IPList is null, because Count then throws before the list
            // below is created.
            emailHopDetails = null;

            try
            {
                //
                // first check if there any data 
                //
                iTotalCountOfIPInEMail = p_IPList.Count;
                emailHopDetails = new ArrayList();

                if (iTotalCountOfIPInEMail != 0)
                {   // if there is some data available
                    // check if the count is one
                    //
                    if (iTotalCountOfIPInEMail != 1)
                    {
                        //
                        // the count is not one so there are various Hops in the email, get the IP of these hops..
                        //
                        emailHopDetails = new ArrayList();

                        // Stops at 1, not 0, because each step also reads entry iCnt-1; the top
                        // entry only ever appears as a destination.
                        for (int iCnt = iTotalCountOfIPInEMail - 1; iCnt > 0; iCnt--)
                        {
                            try
                            {
                                tempSourceIP = p_IPList[iCnt].ToString();

                                // "__" separates address from time; with RemoveEmptyEntries an
                                // entry without a time gives one element, and an entry that is
                                // empty once "__" is removed gives none, so arrayIP[0] throws and
                                // the inner catch skips that hop.
                                arrayIP = tempSourceIP.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);

                                // get the current IP being iterated
                                SourceIP = arrayIP[0];
                                tempSourceIP = string.Empty;
                                arrayIP = null;

                                Time = string.Empty;

                                // get the next Ip that has to be iterated as the destination
                                tempDestIP = p_IPList[iCnt - 1].ToString();

                                arrayIP = tempDestIP.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);

                                DestinationIP = arrayIP[0];

                                // Time is set only when the destination entry had text after "__";
                                // otherwise the hop's Time field stays null.
                                if (arrayIP.Length > 1)
                                {
                                    Time = arrayIP[1];
                                }

                                if (string.IsNullOrEmpty(DestinationIP))
                                {
                                    DestinationIP = DestinationDomainName;
                                }
                                // create an object with all these values
                                objEmailHopDetails = new EmailHopDetails();
                                
                                if (!string.IsNullOrEmpty(SourceIP))
                                    objEmailHopDetails.SourceIP = SourceIP.ToUpper();
                                
                                if (!string.IsNullOrEmpty(DestinationIP))
                                    objEmailHopDetails.DestinationIP = DestinationIP.ToUpper();
                                
                                if (!string.IsNullOrEmpty(Time))
                                    objEmailHopDetails.Time = Time.ToUpper();
                                // add the object to a ArrayList that will be returned 
                                // each value in this Array list is an object of the HopDetail type
                                emailHopDetails.Add(objEmailHopDetails);

                            }
                            catch (Exception ex)
                            {
                                // A malformed entry (null, or empty once "__" is removed) costs
                                // only its own hop; the loop goes on with the rest.
                                MainUserControl.LogError(CLASS_NAME, "GetData", ex);
                                continue;
                            }
                        }
                    }
                    else
                    {
                        //
                        // else if the count is one
                        // email is a direct connection... (i.e from source to destination..)
                        //

                        tempSourceIP = p_IPList[0].ToString();

                        arrayIP = tempSourceIP.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                        // get the currenct IP being iterated
                        SourceIP = arrayIP[0];

                        if (arrayIP.Length > 1)
                        {
                            Time = arrayIP[1];
                        }

                        // DestinationIP has not been assigned since its declaration, so in the
                        // one-entry case the destination is always DestinationDomainName, and
                        // stays null when that is null or empty.
                        if (string.IsNullOrEmpty(DestinationIP))
                        {
                            DestinationIP = DestinationDomainName;
                        }
                        // create an object of all these values
                        objEmailHopDetails = new EmailHopDetails();
                        
                        if (!string.IsNullOrEmpty(SourceIP))
                            objEmailHopDetails.SourceIP = SourceIP.ToUpper();
                        
                        if (!string.IsNullOrEmpty(DestinationIP))
                            objEmailHopDetails.DestinationIP = DestinationIP.ToUpper();
                        
                        if (!string.IsNullOrEmpty(Time))
                            objEmailHopDetails.Time = Time.ToUpper();

                        // add the object to ArrayList so that this object is returned to the calling method
                        emailHopDetails.Add(objEmailHopDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the loop, such as a null p_IPList, are logged; the out list then
                // holds whatever was added so far, or null if it was never created.
                MainUserControl.LogError(CLASS_NAME, "GetData", ex);
            }

            #region DeAllocate

            p_IPList = null;
            DestinationDomainName = null;
            DestinationIP = null;
            SourceIP = null;
            Time = null;
            tempDestIP = null;
            arrayIP = null;
            #endregion
        }

        /// <summary>
        /// Puts a hop built from the X-Originating-IP header at the front of a list that GetData
        /// has already filled. The hop's source is the first address on that header line and its
        /// destination is the SourceIP of the current first hop, so the chain reads originator,
        /// then first relay. Call it after GetData: with an empty list the [0] read throws, and the
        /// error is logged with the list unchanged. The header name is matched case-sensitively.
        /// </summary>
        internal void GetOriginatingEntry(string pMsgHeader, ref ArrayList pemailHopDetails)
        {
            EmailHopDetails objEmailHopDetails = null;

            try
            {
                if (pMsgHeader.Contains(X_ORIGINATING_IP))
                {
                    // Takes the header text from the tag onward; getLines then keeps only its
                    // first line, so only addresses on that header line count.
                    string OriginatingIP = pMsgHeader.Substring(pMsgHeader.IndexOf(X_ORIGINATING_IP));

                    string[] lines = getLines(OriginatingIP);

                    MatchCollection mcOrgIP = GetIPAddress(lines[0]);

                    if (mcOrgIP != null)
                    {
                        objEmailHopDetails = new EmailHopDetails();

                        // With no address on the line the collection is empty rather than null, so
                        // this index throws, nothing is inserted and the error is logged.
                        objEmailHopDetails.SourceIP = mcOrgIP[0].Value.ToString();
                        objEmailHopDetails.DestinationIP = ((EmailHopDetails)pemailHopDetails[0]).SourceIP;

                        // Inserting at 0 shifts the existing hops down, keeping the list in
                        // originator-first order.
                        pemailHopDetails.Insert(0, objEmailHopDetails);
                    }
                }
            }
            catch (Exception exShowDetails)
            {
                MainUserControl.LogError(CLASS_NAME, " == GetOriginatingEntry ", exShowDetails);
            }
        }

        #region Private Methods

        /// <summary>
        /// this method gets the IP address from the string passed.
        /// </summary>
        /// <param name="p_EmailHeader"></param>
        /// <returns></returns>
        private MatchCollection GetIPAddress(string p_EmailHeader)
        {
            MatchCollection mcIP = null;

            try
            {
                // Four dot-separated groups of one to three digits within word boundaries; every
                // such group in the text is returned in order, and callers use the first.
                Regex regexIP = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b");

                mcIP = regexIP.Matches(p_EmailHeader);
            }
            catch (Exception exMainMethod)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIPAddress", exMainMethod);
            }

            // Null only when matching threw, as for a null input; otherwise a collection that may
            // be empty.
            return mcIP;
        }

        /// <summary>
        /// Builds the same "address__time" list as GetIP. Here a line is chosen when the full
        /// "received: by" or "received: from" forms (with "x-" and "=" variants) appear anywhere in
        /// it, instead of by the first word after the header name. Both kinds record their first
        /// address, or the name before "with". Only the plain "received: from" forms set
        /// DestinationDomainName, from the first "by name.tld" match, and there is no
        /// alternate-name fallback for it.
        /// </summary>
        internal ArrayList GetIP_old(string p_EMLHeader, out string DestinationDomainName)
        {
            ArrayList sdtIPList = new ArrayList();

            DestinationDomainName = null;
            string DIP = null;
            string SIP = null;

            try
            {

                // A null header throws here; the outer catch logs it and an empty list is
                // returned.
                string[] lines = getLines(p_EMLHeader.Trim());

                for (int iCount = 0; iCount < lines.Length; iCount++)
                {
                    try
                    {
                        string doIP = lines[iCount].ToLower().Trim();

                        if (doIP.Contains(RECIVED_BY.ToLower()) || doIP.Contains(X_RECIVED_BY.ToLower())
                           || doIP.Contains(X_RECIVED_BY2.ToLower()) || doIP.Contains(RECIVED_BY2.ToLower()))
                        {
                            // its got a IP 
                            MatchCollection mcIP = GetIPAddress(doIP);
                            string tempTime = string.Empty;
                            string tempDIP = string.Empty;

                            if (mcIP.Count > 0)
                            {
                                tempDIP = mcIP[0].Value.ToString();
                                if (doIP.Contains(RECIVED_BY.ToLower()) || doIP.Contains(X_RECIVED_BY.ToLower())
                                   || doIP.Contains(RECIVED_BY2.ToLower()) || doIP.Contains(X_RECIVED_BY2.ToLower()))
                                {
                                    DIP = tempDIP;
                                }
                            }

                            if (string.IsNullOrEmpty(tempDIP))
                            {
                                tempDIP = GetIpAlternateName(doIP);

                                if (string.IsNullOrEmpty(tempDIP))
                                    continue;
                            }

                            // Step 0 tests the line itself; each later step appends the next line
                            // unless that line contains a known header name. The loop ends at the
                            // first step where a full date is found, and otherwise tempTime keeps
                            // the text after ";" from the latest step.
                            for (int line = 0; line < lines.Length; line++)
                            {
                                if (line > 0)
                                {
                                    if (ContainsEmailTag(lines[iCount + line].ToLower().Trim()))
                                    {
                                        break;
                                    }
                                    doIP = doIP + " " + lines[iCount + line].ToLower().Trim();
                                }

                                mcIP = GetTime(doIP);

                                if (mcIP.Count > 0)
                                {
                                    tempTime = mcIP[0].Value;
                                    break;
                                }
                                else
                                {
                                    tempTime = GetTheDateTime(doIP);
                                }

                            }
                            // The combined string is the de-duplication key: an address with the
                            // same time text is stored once, but the same address with a different
                            // time is kept.
                            if (!sdtIPList.Contains(tempDIP + "__" + tempTime))
                                sdtIPList.Add(tempDIP + "__" + tempTime);
                        }

                        if (doIP.Contains(RECIVED_FROM.ToLower())
                            || doIP.Contains(X_RECIVED_FROM.ToLower()) || doIP.Contains(X_RECIVED_FROM2.ToLower())
                            || doIP.Contains(RECIVED_FROM2.ToLower()))
                        {

                            // its got a IP 
                            MatchCollection mcFIP = GetIPAddress(doIP);
                            string ftempTime = string.Empty;
                            string ftempFIP = string.Empty;

                            if (mcFIP.Count > 0)
                            {
                                ftempFIP = mcFIP[0].Value.ToString();
                            }

                            if (string.IsNullOrEmpty(ftempFIP))
                            {
                                ftempFIP = GetIpAlternateName(doIP);

                                if (string.IsNullOrEmpty(ftempFIP))
                                    continue;
                            }
                            for (int line = 0; line < lines.Length; line++)
                            {
                                if (line > 0)
                                {
                                    if (ContainsEmailTag(lines[iCount + line].ToLower().Trim()))
                                    {
                                        break;
                                    }
                                    doIP = doIP + " " + lines[iCount + line].ToLower().Trim();
                                }

                                // Only the plain "received: from" forms update SIP and the
                                // destination domain; x-received from lines contribute an address
                                // and time only.
                                if (doIP.Contains(RECIVED_FROM.ToLower()) || doIP.Contains(RECIVED_FROM2.ToLower()))
                                {
                                    SIP = ftempFIP;
                                    mcFIP = GetDestinaionDomain(doIP);

                                    if (mcFIP.Count > 0)
                                    {
                                        if (string.IsNullOrEmpty(DestinationDomainName))
                                            DestinationDomainName = mcFIP[0].Value.Replace(BY, "");
                                    }
                                }

                                mcFIP = GetTime(doIP);

                                if (mcFIP.Count > 0)
                                {
                                    ftempTime = mcFIP[0].Value;
                                    break;
                                }
                                else
                                {
                                    ftempTime = GetTheDateTime(doIP);                                    
                                }
                            }
                            if (!sdtIPList.Contains(ftempFIP + "__" + ftempTime))
                                sdtIPList.Add(ftempFIP + "__" + ftempTime);
                        }
                    }
                    catch (Exception exForLoop)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetIP", exForLoop);
                    }
                }
            }
            catch (Exception exMain)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIP", exMain);
            }
            finally
            {
                DIP = null;
                SIP = null;
                p_EMLHeader = null;
            }
            return sdtIPList;
        }

        /// <summary>
        /// Scans the header line by line and returns "address__time" strings in header order, top
        /// first, which is the order GetData expects. Only lines starting with a Received or
        /// X-Received name are used. After the name is trimmed off, the first word picks the
        /// branch; both "by" and "from" lines record their first address. The first "from" line
        /// that yields a name also sets DestinationDomainName. Each entry's time is the first full
        /// date found in that header or its continuation lines.
        /// </summary>
        internal ArrayList GetIP(string p_EMLHeader, out string DestinationDomainName)
        {
            ArrayList sdtIPList = new ArrayList();

            DestinationDomainName = null;

            try
            {

                // A null header throws here; the outer catch logs it and the empty list is
                // returned.
                string[] lines = getLines(p_EMLHeader.Trim());

                for (int iCount = 0; iCount < lines.Length; iCount++)
                {
                    try
                    {
                        // Lowercased once here, which is why every constant compared against doIP
                        // is lowercase.
                        string doIP = lines[iCount].ToLower().Trim();

                        if (doIP.ToLower().StartsWith(RECEIVED) || doIP.ToLower().StartsWith(X_RECEIVED)
                           || doIP.ToLower().StartsWith(RECEIVED2) || doIP.ToLower().StartsWith(x_RECEIVED2))
                        {
                            // we need to remove that part to find the first word "by" or "from"
                            // since the Tags above might contain the word "by" or "from" in them along with ip addr or time info
                            doIP = doIP.TrimStart(RECEIVED.ToCharArray()).Trim();
                            doIP = doIP.TrimStart(X_RECEIVED.ToCharArray()).Trim();
                            doIP = doIP.TrimStart(RECEIVED2.ToCharArray()).Trim();
                            doIP = doIP.TrimStart(x_RECEIVED2.ToCharArray()).Trim();

                            // get by or from as the first word...
                            if (doIP.StartsWith(BY))
                            {
                                // its got a IP 
                                MatchCollection mcIP = GetIPAddress(doIP);

                                string tempTime = string.Empty;
                                string tempDIP = string.Empty;

                                if (mcIP.Count > 0)
                                {
                                    tempDIP = mcIP[0].Value.ToString();
                                }

                                if (string.IsNullOrEmpty(tempDIP))
                                {
                                    // With no address, the text before "with" is used instead; the
                                    // header name is already gone, so "by hostb with smtp" gives
                                    // "by hostb". If neither is found, the line is skipped.
                                    tempDIP = GetIpAlternateName(doIP);

                                    if (string.IsNullOrEmpty(tempDIP))
                                        continue;
                                }

                                // Same gathering as in GetIP_old; the iCount + line bound keeps
                                // the look-ahead inside the array.
                                for (int line = 0; iCount + line < lines.Length; line++)
                                {
                                    if (line > 0)
                                    {
                                        // ContainsEmailTag is a substring test, so a continuation
                                        // line that merely contains a tag such as "to:" also ends
                                        // the gathering.
                                        if (ContainsEmailTag(lines[iCount + line].ToLower().Trim()))
                                        {
                                            break;
                                        }
                                        doIP = doIP + " " + lines[iCount + line].ToLower().Trim();
                                    }

                                    // Runs on the whole accumulated text each step, so a date
                                    // split across lines is found once its parts are joined by the
                                    // added space.
                                    mcIP = GetTime(doIP);

                                    if (mcIP.Count > 0)
                                    {
                                        tempTime = mcIP[0].Value;
                                        break;
                                    }
                                    else
                                    {
                                        // Fallback: the text after the first ";", where a Received
                                        // header puts its date; it is overwritten each step, so
                                        // the last step's value stays when no full date matches.
                                        tempTime = GetTheDateTime(doIP);
                                    }
                                }

                                // De-duplicated on address plus time text, as in GetIP_old.
                                if (!sdtIPList.Contains(tempDIP + "__" + tempTime))
                                    sdtIPList.Add(tempDIP + "__" + tempTime);
                            }

                            // i.e processing the RECEIVED_FROM dataset...
                            if (doIP.StartsWith(FROM))
                            {

                                // its got a IP 
                                MatchCollection mcFIP = GetIPAddress(doIP);

                                string ftempTime = string.Empty;
                                string ftempFIP = string.Empty;

                                if (mcFIP.Count > 0)
                                {
                                    ftempFIP = mcFIP[0].Value.ToString();
                                }

                                if (string.IsNullOrEmpty(ftempFIP))
                                {
                                    ftempFIP = GetIpAlternateName(doIP);

                                    if (string.IsNullOrEmpty(ftempFIP))
                                        continue;
                                }
                                for (int line = 0; iCount + line < lines.Length; line++)
                                {
                                    if (line > 0)
                                    {
                                        if (ContainsEmailTag(lines[iCount + line].ToLower().Trim()))
                                        {
                                            break;
                                        }
                                        doIP = doIP + " " + lines[iCount + line].ToLower().Trim();
                                    }

                                    // Always true here, because appending lines keeps the "from"
                                    // at the start; each step therefore retries the domain lookup
                                    // until DestinationDomainName is set.
                                    if (doIP.StartsWith(FROM))
                                    {
                                        // Needs "by", whitespace and a letters-only dotted name:
                                        // "by name.tld" gives " name.tld" after Replace. Names
                                        // with digits or hyphens do not match, and
                                        // GetDestinationAlternateName is used instead.
                                        mcFIP = GetDestinaionDomain(doIP);

                                        if (mcFIP.Count > 0)
                                        {
                                            if (string.IsNullOrEmpty(DestinationDomainName))
                                                DestinationDomainName = mcFIP[0].Value.Replace(BY, "");
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(DestinationDomainName))
                                            {
                                                DestinationDomainName = GetDestinationAlternateName(doIP);
                                            }
                                        }
                                    }

                                    mcFIP = GetTime(doIP);

                                    if (mcFIP.Count > 0)
                                    {
                                        ftempTime = mcFIP[0].Value;
                                        break;
                                    }
                                    else
                                    {
                                        ftempTime = GetTheDateTime(doIP);
                                    }
                                }

                                // From-entries go into the same list as by-entries, so both kinds
                                // keep header order.
                                if (!sdtIPList.Contains(ftempFIP + "__" + ftempTime))
                                    sdtIPList.Add(ftempFIP + "__" + ftempTime);
                            }
                        }
                    }
                    catch (Exception exForLoop)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetIP", exForLoop);
                    }
                }
            }
            catch (Exception exMain)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIP", exMain);
                // when an error in main method occurs we better display what we have until then...
                // we do not need to kill entire feature due to some small error somewhere either..
            }
            // Returned even after an error, holding the entries gathered before it.
            return sdtIPList;
        }

        /// <summary>
        /// Extracts the host named after the first "by" in a from-line. It takes the text from "by"
        /// up to "with" (or, with no "with", up to ";"), removes every "by" and "from", and trims
        /// the rest. For "from hosta by hostb with smtp; ..." the cut gives "by hostb " and the
        /// result is "hostb". With no "by", IndexOf returns -1, Substring throws, and null is
        /// returned after logging.
        /// </summary>
        private string GetDestinationAlternateName(string pLine)
        {
            string altDestinationName = null;

            try
            {
                if (string.IsNullOrEmpty(pLine))
                    return null;

                //  from the start of the passed line, just take everything after the "by"...
                altDestinationName = pLine.Substring(pLine.IndexOf(BY));

                // cut before the "with" tag
                if (altDestinationName.Contains(WITH_TAG))
                {
                    altDestinationName = altDestinationName.Substring(0, altDestinationName.IndexOf(WITH_TAG));
                }
                else
                {
                    // or before with a ";"
                    if (altDestinationName.Contains(";"))
                    {
                        altDestinationName = altDestinationName.Substring(0, altDestinationName.IndexOf(";"));
                    }
                }
                // remove the tag leaving behind the rest...
                if (altDestinationName.ToLower().Contains(BY.ToLower()))
                    altDestinationName = altDestinationName.ToLower().Replace(BY.ToLower(), "");
                if (altDestinationName.ToLower().Contains(FROM.ToLower()))
                    altDestinationName = altDestinationName.ToLower().Replace(FROM.ToLower(), "");
                altDestinationName = altDestinationName.Trim();
            }
            catch (Exception exAlternateNameLookup)
            {
                MainUserControl.LogError(CLASS_NAME, " GetDestinationAlternateName ", exAlternateNameLookup);
            }

            return altDestinationName;
        }


        /// <summary>
        /// Returns the trimmed text after the first ";", or null when the line is null or has no
        /// ";"; "by hostb with smtp; some date" gives "some date".
        /// </summary>
        private string GetTheDateTime(string f_Line)
        {
            string TheDateTime = null;
            int index = -1;

            try
            {
                if (f_Line == null)
                    return null;
                if (f_Line.Contains(";"))
                {
                    index = f_Line.IndexOf(";");
                    TheDateTime = f_Line.Substring(index + 1);
                    TheDateTime = TheDateTime.Trim();
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetTheDateTime", ex);
            }

            return TheDateTime;
        }

        /// <summary>
        /// Returns the text before the first "with", minus the character just before it (normally a
        /// space), with one received prefix removed and the rest trimmed. It returns null when the
        /// line has no "with". When "with" is at position 0, Substring(0, -1) throws and null is
        /// returned after logging.
        /// </summary>
        private string GetIpAlternateName(string f_Line)
        {
            int found = -1;
            string IpName = null;
            try
            {
                if (string.IsNullOrEmpty(f_Line))
                    return null;
                found = f_Line.IndexOf(WITH_TAG);

                if (found != -1)
                {
                    IpName = f_Line.Substring(0, found - 1);

                    // The else-if chain removes at most one prefix: the first in this order that
                    // the text contains.
                    if (IpName.ToLower().Contains(RECIVED_BY.ToLower()))
                        IpName = IpName.ToLower().Replace(RECIVED_BY.ToLower(), "");
                    else if (IpName.ToLower().Contains(RECIVED_FROM.ToLower()))
                        IpName = IpName.ToLower().Replace(RECIVED_FROM.ToLower(), "");
                    else if (IpName.ToLower().Contains(X_RECIVED_BY.ToLower()))
                        IpName = IpName.ToLower().Replace(X_RECIVED_BY.ToLower(), "");
                    else if (IpName.ToLower().Contains(X_RECIVED_FROM.ToLower()))
                        IpName = IpName.ToLower().Replace(X_RECIVED_FROM.ToLower(), "");
                    else if (IpName.ToLower().Contains(X_RECIVED_FROM2.ToLower()))
                        IpName = IpName.ToLower().Replace(X_RECIVED_FROM2.ToLower(), "");
                    else if (IpName.ToLower().Contains(RECIVED_FROM2.ToLower()))
                        IpName = IpName.ToLower().Replace(RECIVED_FROM2.ToLower(), "");
                    else if (IpName.ToLower().Contains(RECIVED_BY2.ToLower()))
                        IpName = IpName.ToLower().Replace(RECIVED_BY2.ToLower(), "");
                    else if (IpName.ToLower().Contains(X_RECIVED_BY2.ToLower()))
                        IpName = IpName.ToLower().Replace(X_RECIVED_BY2.ToLower(), "");
                    IpName = IpName.Trim();
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIpAlternateName", ex);
            }
            return IpName;

        }

        /// <summary>
        /// Matches a full date: three letters, a comma, a space, a two-digit day, a three-letter
        /// month, a four-digit year, hh:mm:ss, a space, and a "+" or "-" with four digits. A
        /// one-digit day or a missing offset does not match, and callers then fall back to
        /// GetTheDateTime. Letters match either case, so lowercased text still matches.
        /// </summary>
        private MatchCollection GetTime(string data)
        {

            MatchCollection mcTime = null;

            try
            {
                // got pattern from various examples on the net
                Regex timeRegex = new Regex(@"\b[A-Za-z]{3}\,\s\d{2}\s[a-z,A-Z]{3}\s\d{4}\s\d{2}\:\d{2}\:\d{2}\b [\-\+]{1}\d{4}\b");

                mcTime = timeRegex.Matches(data);
            }
            catch (Exception exGetTime)
            {
                MainUserControl.LogError(CLASS_NAME, "GetTime", exGetTime);
            }

            return mcTime;
        }

        private MatchCollection GetDestinaionDomain(string data)
        {

            MatchCollection mcDD = null;

            try
            {

                // "by" in either case, whitespace, then letters, a dot and two to six letters;
                // GetIP reads only the first match.
                Regex destinationDomain = new Regex(@"\b[bB]{1}[yY]{1}\s[A-Za-z]+\.[A-Za-z]{2,6}\b");

                mcDD = destinationDomain.Matches(data);
            }
            catch (Exception exGetTime)
            {
                MainUserControl.LogError(CLASS_NAME, "GetDestinaionDomain", exGetTime);
            }

            return mcDD;
        }
        /// <summary>
        /// Splits header text into lines after unfolding: an LF followed directly by a tab becomes
        /// a tab, so a folded header continued on a tab-indented line stays on one line. Lines
        /// continued with spaces stay separate, which is why GetIP gathers continuation lines
        /// itself. Carriage returns are kept for the callers' Trim, and empty lines are dropped. A
        /// null input gives null after logging.
        /// </summary>
        private string[] getLines(string data)
        {
            //
            // get the lines of email header text
            //

            ArrayList arrlist = new ArrayList();
            string[] lines = null;

            try
            {
                string[] seperator = new string[1];
                seperator[0] = "\n";

                string templines = "";

                for (int count = 0; count < data.Length; count++)
                {
                    try
                    {
                        char datatocheck = data[count];

                        if (datatocheck == 10)
                        {

                            // For a final LF this reads past the end and throws; the empty catch
                            // swallows it, so that LF is not copied, which the split would have
                            // dropped anyway.
                            if (data[count + 1] == 9)
                            {
                                datatocheck = (char)9;
                            }

                        }
                        templines += datatocheck;

                    }
                    catch (Exception)
                    {
                    }
                }
                lines = templines.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception exGetLines)
            {
                MainUserControl.LogError(CLASS_NAME, "getLines", exGetLines);
            }
            return lines;
        }

        /// <summary>
        /// Exact, case-insensitive match of the whole trimmed word against EmailTags; null or empty
        /// gives false.
        /// </summary>
        private bool IsMailTag(string word)
        {
            bool check = false;

            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    return false;
                }
                string pattern = word.ToLower().Trim();

                for (int count = 0; count < EmailTags.Length; count++)
                {
                    if (pattern == EmailTags[count].ToLower().Trim())
                    {
                        return true;
                    }
                }
            }
            catch (Exception exTagCheck)
            {
                MainUserControl.LogError(CLASS_NAME, "IsMailTag", exTagCheck);
            }

            return check;
        }

        /// <summary>
        /// True when the lowercased text contains any EmailTags entry anywhere, so short tags such
        /// as "to:" or "cc:" also match inside longer names like "reply-to:"; null or empty gives
        /// false.
        /// </summary>
        private bool ContainsEmailTag(string word)
        {
            bool check = false;

            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    return false;
                }
                string pattern = word.ToLower().Trim();

                for (int count = 0; count < EmailTags.Length; count++)
                {
                    if (pattern.Contains(EmailTags[count].ToLower().Trim()))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exTagCheck)
            {
                MainUserControl.LogError(CLASS_NAME, "ContainsEmailTag", exTagCheck);
            }

            return check;
        }

        #endregion Private Methods

        #region public Core Functions

        /// <summary>
        /// The argument is returned as is; the hop data comes from GetIP, GetData and
        /// GetOriginatingEntry.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {

            return p_objectToView;
        }

        #endregion
    }
}
