/*
 * Wraps calls to a remote service reached through MainServiceClient, and translates between the
 * app's own settings and the CalveTor entity and enum types that the service uses. Each service
 * method builds a new client with GetClient, makes its call or calls, closes the client and
 * returns the reply. On error, most of them trace the exception, close any client they made and
 * throw a new Exception that carries the original as InnerException; the live feed and snapshot
 * getters trace and return null instead. Static flags mark group and presentation lists as stale
 * through public properties, and a tag-name cache with its own reload flags sits between the tag
 * writers and GetAllTagNames. Most conversion helpers are plain switch statements that fall back
 * to a fixed value for unmatched input, and timed calls share one static Stopwatch, so StartTimer
 * must run before its matching StopTimer.
 */
using BrightAuthor.CalveTor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BrightAuthor
{
    /// <summary>
    /// Every member is static, so the cache flags, the tag-name cache and the Stopwatch are shared
    /// by every caller in the process. No locks guard any of them, so callers on several threads
    /// see each other's changes in whatever order the writes happen.
    /// </summary>
    public class BSNAPIInterface
    {
        //This is the Diagnostics Stopwatch used for many of the Get services for testing purposes
        private static Stopwatch _stopWatch = new Stopwatch();

        /// <summary>
        /// All three flags start true, so the first check of any of them reports stale. The code
        /// here only ever sets them to true; clearing one after a reload is left to whoever reads
        /// it through its property.
        /// </summary>
        private static bool _brightWallGroupListCacheStale = true;
        /// <summary>
        /// This flag is set stale directly by DeleteBrightWallPresentations, and indirectly
        /// whenever the group flag is set to true.
        /// </summary>
        private static bool _brightWallPresentationListCacheStale = true;
        /// <summary>
        /// No method here sets this flag directly. It turns true only through the cascade in the
        /// group flag's setter.
        /// </summary>
        private static bool _brightWallScheduledPresentationListCacheStale = true;

        /// <summary>
        /// CreateBrightWallGroup and DeleteBrightWallGroup write through this property rather than
        /// the field, so the cascade in the setter runs for them.
        /// </summary>
        public static bool BrightWallGroupListCacheStale{
            get
            {
                return _brightWallGroupListCacheStale;
            }
            set
            {
                // Setting the group list stale also forces both presentation caches stale, since
                // they are tied to the groups. Clearing it to false leaves the other two flags as
                // they are.
                _brightWallGroupListCacheStale = value;
                //If we're marking the BrightWallGroupList stale we also need to mark the groups associated with that stale
                if (value)
                {
                    _brightWallPresentationListCacheStale = true;
                    _brightWallScheduledPresentationListCacheStale = true;
                }
            }
        }
        /// <summary>
        /// Unlike the group property, this setter touches only its own field, so marking
        /// presentations stale never marks groups stale.
        /// </summary>
        public static bool BrightWallPresentationListCacheStale{
            get
            {
                return _brightWallPresentationListCacheStale;
            }
            set
            {
                _brightWallPresentationListCacheStale = value;
            }
        }
        /// <summary>
        /// A plain pass-through over its field, with no cascade in either direction.
        /// </summary>
        public static bool BrightWallScheduledPresentationListCacheStale
        {
            get
            {
                return _brightWallScheduledPresentationListCacheStale;
            }
            set
            {
                _brightWallScheduledPresentationListCacheStale = value;
            }
        }



        /// <summary>
        /// A new client is built for every call, and each caller must close it. The user name is
        /// sent as "account/user".
        /// </summary>
        private static MainServiceClient GetClient()
        {
            // The variable is declared before the try, so the catch block can still reach and
            // close a client whose constructor succeeded but whose credential setup failed.
            MainServiceClient retClient = null;

            try
            {

                // The argument is an endpoint configuration name, so the address and binding come
                // from the application configuration file, not from code. A missing or renamed
                // entry makes this constructor throw, and the catch below wraps that error.
                retClient = new MainServiceClient("BasicHttpBinding_MainService");

                // The credentials are read from NetworkMgr on every call, so a change to the
                // stored account or user takes effect on the next service call without a restart.
                // For example, account "sales" and user "admin" are sent as "sales/admin".
                retClient.ClientCredentials.UserName.UserName = NetworkMgr.BABNMCredentials.AccountName + "/" + NetworkMgr.BABNMCredentials.UserName;

                // The stored service password is decrypted here, and it is kept only on this
                // client's credentials.
                retClient.ClientCredentials.UserName.Password = UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(NetworkMgr.BABNMCredentials.BSNAPIPassword);

                // The client has not opened its channel yet. WCF opens it on the first operation
                // call, so connection errors surface in the caller's own try block and not here.
                return retClient;
            }
            catch (Exception ex)
            {
                // The trace is written before cleanup, so the full stack trace is logged even if
                // closing the client fails next.
                Trace.WriteLine("Exception in GetClient: " + ex.ToString());

                if (retClient != null)
                {
                    retClient.Close();
                }

                // The exception is wrapped so callers get the original message, with the original
                // exception as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The group id and loadDevices are passed straight through to GetGroupById, and the reply
        /// is returned without change.
        /// </summary>
        public static Group GetGroup(int  groupId, bool loadDevices)
        {
            // The variable starts as null so the catch can tell whether GetClient got far enough
            // to return a client.
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                // This method does not change the reply, and it does not touch any cache flag.
                Group retrievedGroup = client.GetGroupById(groupId, loadDevices);

                // Close runs before the return, so the success path also releases the client. If
                // Close itself throws, control passes to the catch like any other failure.
                client.Close();

                return retrievedGroup;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetGroup: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                // Callers always see a plain Exception. The service's own exception type, such as
                // a fault or a timeout, is available only through InnerException, so a handler
                // that needs it must look there.
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// This uses the same open, call and close steps as GetGroup, for a single device looked up
        /// by id.
        /// </summary>
        public static Device GetDevice(int deviceId)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                Device retrievedDevice = client.GetDeviceById(deviceId);

                client.Close();

                return retrievedDevice;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetDevice: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The bool is whatever UpdateDevice returns on the service. A false result comes back
        /// normally, while transport or service errors arrive as thrown exceptions.
        /// </summary>
        public static bool UpdateDevice(Device device)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                bool success = client.UpdateDevice(device);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in UpdateDevice: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// This runs locally and makes no service call. Both the presentation and its Configuration
        /// must be non-null, or the property access below throws NullReferenceException.
        /// </summary>
        public static BrightWallPresentation LegalizeBrightWallPresentation(BrightWallPresentation brightWallPresentation)
        {
            // Audio settings are checked against the capabilities of the configured player model.
            // A model with no mapping resolves to the XD232 entry in
            // GetFenmeTecModelFromDeviceModel.
            FenmeTecModel fenmeTecModel = GetFenmeTecModelFromDeviceModel(brightWallPresentation.Configuration.DeviceModel);
            // When the lookup yields no model, the presentation is returned unchanged.
            if (fenmeTecModel != null)
            {
                // S/PDIF output is forced to None on models without that feature. The same object
                // is changed in place and then returned.
                if (!fenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.SPDIF))
                {
                    brightWallPresentation.SPDIFOutput = SPDIFOutputMode.None;
                }
            }

            // The same instance that was passed in is returned, so a caller that ignores the
            // return value still sees the change.
            return brightWallPresentation;
        }

        /// <summary>
        /// The whole paged object is returned, including any paging fields, and no further pages
        /// are followed.
        /// </summary>
        public static PagedBrightWallPresentationList GetAllBrightWallPresentations()
        {
            MainServiceClient client = null;
            try
            {
                client = GetClient();

                // A null marker and -1 page size are the same arguments used by every list call in
                // this class.
                PagedBrightWallPresentationList retrievedPresentationList = client.GetAllBrightWallPresentations(null, -1);
                client.Close();

                return retrievedPresentationList;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetAllBrightWallPresentations: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// loadScreens is forwarded unchanged to GetBrightWallPresentationById.
        /// </summary>
        public static BrightWallPresentation GetBrightWallPresentation(int brightWallPresentationId, bool loadScreens)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                BrightWallPresentation retrievedPresentation = client.GetBrightWallPresentationById(brightWallPresentationId, loadScreens);

                client.Close();

                return retrievedPresentation;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetBrightWallPresentation: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Only the configuration's Id is sent. A null argument therefore throws inside the try,
        /// and the caller receives it wrapped like a service error.
        /// </summary>
        public static PagedBrightWallPresentationList GetBrightWallPresentations(BrightWallConfiguration brightWallConfiguration)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                DateTime time = DateTime.Now;
                // These trace lines log only seconds and milliseconds, so they are useful only for
                // comparing nearby timestamps.
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetBrightWallPresentations(): before call to GetBrightWallPresentations()");
                // The reply is returned as received. Its marker is not used to request further
                // pages.
                PagedBrightWallPresentationList retrievedPresentations = client.GetBrightWallPresentations(brightWallConfiguration.Id, null, -1);
                time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetBrightWallPresentations(): after call to GetBrightWallPresentations()");

                client.Close();

                time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetBrightWallPresentations(): after closing client");

                return retrievedPresentations;
            }
            catch (Exception ex)
            {
                // The trace text reads "Exception in BrightWallConfiguration", the same text that
                // GetBrightWallPresentationByName and the configuration getters write. Only the
                // stack trace in the message tells these failures apart.
                Trace.WriteLine("Exception in BrightWallConfiguration: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The second argument is fixed at false, whereas GetBrightWallPresentation lets the caller
        /// choose its loadScreens value.
        /// </summary>
        public static BrightWallPresentation GetBrightWallPresentationByName(string presentationName)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                BrightWallPresentation retrievedPresentation = client.GetBrightWallPresentationByName(presentationName, false);

                client.Close();

                return retrievedPresentation;

            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in BrightWallConfiguration: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The object the service sends back is returned. This method does not change the argument,
        /// and it sets no cache flag, unlike the delete path.
        /// </summary>
        public static BrightWallPresentation CreateBrightWallPresentation(BrightWallPresentation brightWallPresentationEntity)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                BrightWallPresentation resultantBrightWallPresentation = client.CreateBrightWallPresentation(brightWallPresentationEntity);

                client.Close();

                return resultantBrightWallPresentation;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CreateBrightWallPresentation: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// All ids go to the service in a single call, with no splitting into blocks of 100 as in
        /// GetSpecifiedBrightWalls.
        /// </summary>
        public static bool DeleteBrightWallPresentations(List<int> brightWallPresentationIds)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();
                // An empty list is still sent, and the service's handling of it decides the
                // returned bool.
                bool success = client.DeleteBrightWallPresentations(brightWallPresentationIds);
                client.Close();

                // Only the presentation list cache is invalidated. The group cache is left as it
                // is.
                BrightWallPresentationListCacheStale = true;

                // The presentation cache is marked stale even when the service returns false,
                // because the flag is set whenever the call returns without an exception.
                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in DeleteBrightWallPresentations: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// No cache flag is set here. Code that relies on BrightWallPresentationListCacheStale must
        /// mark it after an update itself.
        /// </summary>
        public static bool UpdateBrightWallPresentation(BrightWallPresentation brightWallPresentationEntity)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                bool success = client.UpdateBrightWallPresentation(brightWallPresentationEntity);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                // The trace label here names CreateBrightWallPresentation, so a failed update
                // appears in the log under the create label.
                Trace.WriteLine("Exception in CreateBrightWallPresentation: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The service's answer is returned unchanged, and this method adds no local check of the
        /// name.
        /// </summary>
        public static bool CheckBrightWallPresentationName(string brightWallPresentationName)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.CheckBrightWallPresentationName(brightWallPresentationName);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CheckBrightWallPresentationName: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The group sent to the service is built here from the name and the configuration, so
        /// every other group setting starts at the value a new BrightWallGroup has by default.
        /// </summary>
        public static BrightWallGroup CreateBrightWallGroup(string brightWallGroupName, BrightWallConfiguration brightWallConfiguration)
        {
            // This empty group is replaced by the service reply before any return. On failure an
            // exception is thrown instead, so callers never receive this instance.
            BrightWallGroup retrievedBrightWallGroup = new BrightWallGroup();

            MainServiceClient client = null;

            try
            {
                client = GetClient();

                // Both debugging options are switched on for every group created through this
                // method. UpdateBrightWallGroup sends whatever values the group it is given holds.
                BrightWallGroup brightWallGroup = new BrightWallGroup { Name = brightWallGroupName, EnableSerialDebugging = true, EnableSystemLogDebugging = true, Configuration = brightWallConfiguration };

                retrievedBrightWallGroup = client.CreateBrightWallGroup(brightWallGroup);

                // The group list cache is marked stale only after a successful create. This also
                // marks both presentation caches stale.
                BrightWallGroupListCacheStale = true;

                // The flag is set before Close, so if closing fails the caches are still marked
                // stale, even though the method then throws.
                client.Close();

                return retrievedBrightWallGroup;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in CreateBrightWallGroup: " + e.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// The three caches are marked stale only when the delete call on the service returns
        /// without throwing, whether it reports true or false.
        /// </summary>
        public static bool DeleteBrightWallGroup(int brightWallGroupId)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                // -1 is passed as the second argument, as in DeleteBrightWall.
                bool success = client.DeleteBrightWallGroup(brightWallGroupId, -1);

                // Marking the group list stale here also invalidates both presentation caches.
                BrightWallGroupListCacheStale = true;

                client.Close();

                return success;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in DeleteBrightWallGroup: " + e.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// A plain list is returned instead of the paged object, unlike
        /// GetAllBrightWallPresentations. The stale flags are not read or cleared here.
        /// </summary>
        public static List<BrightWallGroup> GetAllBrightWallGroups()
        {
            PagedBrightWallGroupList retrievedGroupList = new PagedBrightWallGroupList();
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                // Three timing lines bracket the service call and the Close, so the trace shows
                // how long each step took.
                DateTime time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetAllBrightWallGroups(): before call to GetAllBrightWallGroups()");
                PagedBrightWallGroupList list = client.GetAllBrightWallGroups(null, -1);
                time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetAllBrightWallGroups(): after call to GetAllBrightWallGroups()");

                client.Close();

                time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetAllBrightWallGroups(): after closing client");

                // Only the items are returned. Paging details such as truncation are dropped.
                return list.Items;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetAllBrightWallGroups: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// loadBrightWalls is forwarded to GetBrightWallGroupById unchanged. The empty group
        /// created above is replaced by the reply, or else the method throws.
        /// </summary>
        public static BrightWallGroup GetBrightWallGroup(int groupId, bool loadBrightWalls)
        {
            BrightWallGroup retrievedBrightWallGroup = new BrightWallGroup();
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                retrievedBrightWallGroup = client.GetBrightWallGroupById(groupId, loadBrightWalls);

                client.Close();

                return retrievedBrightWallGroup;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetBrightWallGroup: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Like the other name checks here, this returns the service's answer as it is.
        /// </summary>
        public static bool CheckBrightWallName(string brightWallName)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                bool success = client.CheckBrightWallName(brightWallName);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CheckBrightWallName: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Only Name and BrightWallGroupId are set on the new wall, and no cache flag changes, even
        /// though the wall is created inside a group.
        /// </summary>
        public static BrightWall CreateBrightWall(string brightWallName, int brightWallGroupId)
        {
            BrightWall retrievedBrightWall = new BrightWall();

            MainServiceClient client = null;

            try
            {
                client = GetClient();

                BrightWall brightWall = new BrightWall { Name = brightWallName, BrightWallGroupId = brightWallGroupId };

                retrievedBrightWall = client.CreateBrightWall(brightWall);

                client.Close();

                return retrievedBrightWall;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in CreateBrightWall: " + e.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(e.Message, e);
            }
        }

        /// <summary>
        /// Deleting a single wall changes no cache flag, unlike deleting a group.
        /// </summary>
        public static bool DeleteBrightWall(int brightWallId)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.DeleteBrightWall(brightWallId, -1);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in DeleteBrightWall: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The walls come back in the order the service sends them. This method does not sort or
        /// filter them.
        /// </summary>
        public static List<BrightWall> GetBrightWalls(int brightWallConfigurationId)
        {
            PagedBrightWallList retrievedBrightWalls = new PagedBrightWallList();
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                retrievedBrightWalls = client.GetBrightWalls(brightWallConfigurationId, null, -1);

                client.Close();

                // Only the items of the first reply are returned. No further pages are requested.
                return retrievedBrightWalls.Items;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetBrightWalls: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Fetches walls by id in blocks of up to 100 over one client and returns them in the order
        /// of brightWallIds. A null brightWallIds throws on its Count outside the try, so that
        /// NullReferenceException is neither traced nor wrapped.
        /// </summary>
        public static List<BrightWall> GetSpecifiedBrightWalls(List<int> brightWallIds)
        {
            List<BrightWall> retrievedBrightWalls = new List<BrightWall>();
            List<BrightWall> tempBrightWalls = new List<BrightWall>();
            MainServiceClient client = null;
            // Maps each requested id to its position so the results can be returned in request
            // order. A duplicate id makes Dictionary.Add throw before any service call is made.
            Dictionary<int,int> Id_to_index_dict = new Dictionary<int, int>();
            
            //Build the Id to index mapping so we can assign index based on id
            for(int i = 0; i < brightWallIds.Count; i++)
            {
                Id_to_index_dict.Add(brightWallIds[i], i);
            }

            try
            {
                client = GetClient();

                // start counts the blocks already sent, and remainingContent counts the ids not
                // yet sent. With an empty list the loop never runs: the client is opened and
                // closed with no service call, and an empty list is returned.
                int start = 0, remainingContent = brightWallIds.Count;


                // The loop ends once every id has been sent, and each pass sends exactly
                // numContent ids.
                while (remainingContent > 0)
                {
                    int numContent = remainingContent;

                    // Each request is capped at 100 ids, so only the last block can be smaller.
                    if (numContent > 100)
                        numContent = 100;

                    // Each pass takes the next block of up to 100 ids. For example, 250 ids are
                    // fetched as 100, 100 and then 50, with offsets 0, 100 and 200.
                    List<int> subsetOfContentIds = brightWallIds.GetRange(start * 100, numContent);

                    // Each block's reply is appended as received. The walls are put into request
                    // order later, by id, so the order within a reply does not matter.
                    tempBrightWalls = client.GetSpecifiedBrightWalls(subsetOfContentIds);

                    retrievedBrightWalls.AddRange(tempBrightWalls);

                    // start and remainingContent move together. After k full blocks, start is k
                    // and remainingContent is the original count minus 100 times k, so the next
                    // offset is always start times 100.
                    start++;
                    remainingContent -= numContent;
                }

                // The client is closed once every block is fetched. The reordering below needs no
                // further service access.
                client.Close();

                // The result always has one slot per requested id. Any id the service did not
                // return leaves a null in its slot.
                BrightWall[] indexedBrightWalls = new BrightWall[brightWallIds.Count];

                //assign the BrightWalls to their proper index
                foreach (BrightWall brightWall in retrievedBrightWalls)
                {
                    // This throws KeyNotFoundException if the service returns an id that was not
                    // requested.
                    int index = Id_to_index_dict[brightWall.Id];
                    // If the service returns the same id twice, the later copy overwrites the
                    // earlier one in that slot.
                    indexedBrightWalls[index] = brightWall;
                }

                //return this as a list
                return new List<BrightWall>(indexedBrightWalls);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetSpecifiedBrightWall: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// loadScreens is forwarded unchanged. The empty BrightWall made above is replaced by the
        /// reply, or else the method throws.
        /// </summary>
        public static BrightWall GetBrightWall(int brightWallId, bool loadScreens)
        {
            BrightWall retrievedBrightWall = new BrightWall();
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                retrievedBrightWall = client.GetBrightWallById(brightWallId, loadScreens);

                client.Close();

                return retrievedBrightWall;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetBrightWall: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }
        
        /// <summary>
        /// All ids are sent in one call together with the target group id, and no cache flag is
        /// changed here.
        /// </summary>
        public static bool ReassignBrightWalls(List<int> brightWallIds, int newGroupId)
        {
            MainServiceClient client = null;
            
            try
            {
                client = GetClient();

                bool success = client.ReassignBrightWalls(brightWallIds, newGroupId);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ReassignBrightWalls: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }
       
        /// <summary>
        /// Builds a new service-side configuration from the local one, with no service call. Its Id
        /// keeps its default value: CreateBrightWallConfiguration leaves the Id for the service to
        /// assign, and OverwriteBrightWallConfiguration sets it afterwards. The overscan and
        /// connector helpers call ToLower, so a null string in either field throws here. That error
        /// reaches the calling method's catch.
        /// </summary>
        private static BrightWallConfiguration BrightWallConfigurationFromVideoWallConfiguration(VideoWallConfiguration videoWallConfiguration)
        {
            BrightWallConfiguration brightWallConfiguration = null;

            // Bezel values take either the percent or the millimetre fields, depending on
            // MeasureBezelByPercent, and BezelUnits records which one was used.
            brightWallConfiguration = new BrightWallConfiguration()
            {
                Name = videoWallConfiguration.Name,
                BezelUnits = videoWallConfiguration.MeasureBezelByPercent ? CalveTor.MeasureUnit.Percentage : CalveTor.MeasureUnit.Millimeters,
                BezelHeight = videoWallConfiguration.MeasureBezelByPercent ? (short)videoWallConfiguration.BezelHeightPercent : (short)videoWallConfiguration.BezelHeightMeasurement,
                BezelWidth = videoWallConfiguration.MeasureBezelByPercent ? (short)videoWallConfiguration.BezelWidthPercent : (short)videoWallConfiguration.BezelWidthMeasurement,
                RowsCount = (byte)videoWallConfiguration.NumRows,
                ColumnsCount = (byte)videoWallConfiguration.NumColumns,
                DeviceModel = GetALROVIKDeviceModelFromModel(videoWallConfiguration.Model),
                ScreenHeight = (short)videoWallConfiguration.ScreenHeightMeasurement,
                ScreenWidth = (short)videoWallConfiguration.ScreenWidthMeasurement,
                ScreenOverscan = GetALROVIKScreenOverscanFromMonitorOverscan(videoWallConfiguration.MonitorOverscan),
                ScreenOrientation = GetALROVIKScreenOrientationFromMonitorOrientation(videoWallConfiguration.MonitorOrientation),
                VideoConnector = GetALROVIKVideoConnectorFromConnector(videoWallConfiguration.VideoConnector),
                VideoMode = GetALROVIKVideoModeFromVideoMode(videoWallConfiguration.VideoMode),
                PTPDomain = Convert.ToByte(videoWallConfiguration.PTPDomain)
            };

            // The casts to short and byte do not check range. In the default unchecked context, an
            // integer row count of 300 becomes 44 as a byte. PTPDomain goes through Convert.ToByte
            // instead, which throws OverflowException for numbers outside 0 to 255.
            return brightWallConfiguration;
        }

        /// <summary>
        /// Converts the local configuration, sends it to the service to be created, and returns the
        /// reply as received.
        /// </summary>
        public static BrightWallConfiguration CreateBrightWallConfiguration(VideoWallConfiguration videoWallConfiguration)
        {
            MainServiceClient client = null;

            try
            {
                BrightWallConfiguration brightWallConfigurationEntity = null;

                // The client is opened before the conversion runs. A conversion error, such as a
                // null overscan string, therefore still goes through the catch, which closes the
                // client and wraps the error.
                client = GetClient();

                // convert from VideoWallConfiguration to BrightWallConfiguration
                BrightWallConfiguration brightWallConfiguration = BrightWallConfigurationFromVideoWallConfiguration(videoWallConfiguration);

                // The converter shown never returns null, so in practice the service is always
                // called.
                if (brightWallConfiguration != null)
                {
                    brightWallConfigurationEntity = client.CreateBrightWallConfiguration(brightWallConfiguration);

                    client.Close();
                }

                // This returns whatever entity the service created, with the Id it assigned.
                return brightWallConfigurationEntity;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CreateBrightWallConfiguration: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends a fresh conversion of the local configuration under the given id and returns the
        /// service's bool. It returns false without any call if the conversion produced nothing.
        /// </summary>
        public static bool OverwriteBrightWallConfiguration(int brightWallConfigurationId, VideoWallConfiguration videoWallConfiguration)
        {
            MainServiceClient client = null;
            try
            {
                client = GetClient();

                // convert from VideoWallConfiguration to BrightWallConfiguration
                BrightWallConfiguration brightWallConfiguration = BrightWallConfigurationFromVideoWallConfiguration(videoWallConfiguration);

                if (brightWallConfiguration != null)
                {
                    // The service uses the Id to pick which configuration to replace. All other
                    // fields come fresh from the local configuration.
                    brightWallConfiguration.Id = brightWallConfigurationId;
                    // The service's bool is returned after Close. A false result means the service
                    // reported the update as not done, without throwing.
                    bool success =  client.UpdateBrightWallConfiguration(brightWallConfiguration);
                    client.Close();
                    return success;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in OverwriteBrightWallConfiguration: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }

        }
        
        /// <summary>
        /// The service's answer is returned as received, with no local check of the name.
        /// </summary>
        public static bool CheckBrightWallConfigurationName(string brightWallConfigurationName)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.CheckBrightWallConfigurationName(brightWallConfigurationName);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CheckBrightWallConfigurationName: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The empty list created above is replaced by the reply, or else the method throws, so
        /// callers never receive that empty instance.
        /// </summary>
        public static PagedBrightWallConfigurationList GetBrightWallConfigurations()
        {
            PagedBrightWallConfigurationList retrievedConfigurationList = new PagedBrightWallConfigurationList();
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                retrievedConfigurationList = client.GetBrightWallConfigurations(null, -1);

                client.Close();

                return retrievedConfigurationList;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetBrightWallConfigurations: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The id goes straight to GetBrightWallConfigurationById. The reply is returned as a
        /// service entity and is not converted back to a VideoWallConfiguration.
        /// </summary>
        public static BrightWallConfiguration GetBrightWallConfiguration(int configurationId)
        {
            MainServiceClient client = null;
            try
            {
                client = GetClient();

                BrightWallConfiguration retrievedConfiguration = client.GetBrightWallConfigurationById(configurationId);

                client.Close();

                return retrievedConfiguration;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in BrightWallConfiguration: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The lookup by name is done on the service, so any matching rules, such as case handling,
        /// are the service's.
        /// </summary>
        public static BrightWallConfiguration GetBrightWallConfigurationByName(string configurationName)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                BrightWallConfiguration retrievedConfiguration = client.GetBrightWallConfigurationByName(configurationName);

                client.Close();

                return retrievedConfiguration;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in BrightWallConfiguration: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// No cache flag is set after configurations are deleted, unlike after presentations are
        /// deleted.
        /// </summary>
        public static bool DeleteBrightWallConfigurations(List<int> brightWallConfigurationIds)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.DeleteBrightWallConfigurations(brightWallConfigurationIds);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in DeleteBrightWallConfigurations: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends the group id and the whole list in one call. The scheduled presentation flag is
        /// not touched here, so it becomes stale only through the group flag.
        /// </summary>
        public static bool OverwriteSchedule(int groupId, List<CalveTor.ScheduledPresentation> entities)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.OverwriteSchedule(groupId, entities);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in OverwriteSchedule: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses the same timing trace as GetAllBrightWallGroups. The paged schedule is returned
        /// whole and is not converted.
        /// </summary>
        public static PagedScheduledPresentationList GetGroupSchedule(int groupId)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                DateTime time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetGroupSchedule(): before call to GetGroupSchedule()");
                PagedScheduledPresentationList retrievedSchedule = client.GetGroupSchedule(groupId, null, -1);
                time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetGroupSchedule(): after call to GetGroupSchedule()");
                client.Close();
                time = DateTime.Now;
                Trace.WriteLine(time.Second + "." + time.Millisecond + ": GetGroupSchedule(): after closing client");

                return retrievedSchedule;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetGroupSchedule: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends the group as given. Unlike create and delete, an update does not mark the group
        /// list stale.
        /// </summary>
        public static bool UpdateBrightWallGroup(BrightWallGroup brightWallGroup)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.UpdateBrightWallGroup(brightWallGroup);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in UpdateBrightWallGroup: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gathers every Content item that matches filter and sort by following NextMarker across
        /// pages on a single client. marker is reused as the loop cursor, so the value passed in
        /// only selects where the first page starts.
        /// </summary>
        private static List<Content> ExecuteGetContent(string filter, string sort, string marker, int pageSize)
        {
            // Results build up across pages and are returned only after the last page is read, so
            // a failure on any page discards everything gathered so far.
            List<Content> retrievedContentList = new List<Content>();

            PagedLibraryItemList retrievedPaged = new PagedLibraryItemList();

            MainServiceClient client = null;
            try
            {
                client = GetClient();
                // This loop pages through the results until the service reports the list is no
                // longer truncated. Each next page is requested with the marker returned by the
                // previous one.
                do
                {
                    // Each request sends the same filter, sort and page size, and only the marker
                    // changes.
                    retrievedPaged = client.GetContent(filter, sort, marker, pageSize);
                    // OfType keeps only Content entries, so other library item kinds in a page are
                    // silently skipped.
                    retrievedContentList.AddRange(retrievedPaged.Items.OfType<Content>());
                    // The loop stops only on a reply whose IsTruncated is false.
                    if (!retrievedPaged.IsTruncated)
                        break;
                    // For example, with pages A, B and C, the first request uses the caller's
                    // marker, the second uses A's NextMarker and the third uses B's. C reports
                    // that it is not truncated, which ends the loop.
                    marker = retrievedPaged.NextMarker;
                } while (true);

                // The client stays open across all page requests and is closed once, after the
                // last page.
                client.Close();

                return retrievedContentList;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetContent: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses a filter built from enum values, with no sort, and every page is followed. Each
        /// enum value is written by its ToString, so if their names are Image, Video and Audio the
        /// filter reads [Type] IS IN ('Image', 'Video', 'Audio').
        /// </summary>
        public static List<Content> GetContent()
        {
            // The default filter asks for image, video and audio items only, using the service's
            // filter syntax.
            string defaultFilter = "[Type] IS IN ('" + ALROVIKServices.ContentType.Image + "', '" + ALROVIKServices.ContentType.Video + "', '" + Enums.ContentType.Audio + "')";
            // -1 is passed as the page size, as in the other list calls here.
            return ExecuteGetContent(defaultFilter, null, null, -1);
        }

        /// <summary>
        /// The caller's filter and sort are forwarded without any check. Null for either is passed
        /// on as it is.
        /// </summary>
        public static List<Content> GetContent(string filter, string sort)
        {
            return ExecuteGetContent(filter, sort, null, -1);
        }

        /// <summary>
        /// Uses the same block-of-100 and reorder steps as GetSpecifiedBrightWalls, for library
        /// content. The result has one slot per requested id, and a null contentIds throws outside
        /// the try, unwrapped.
        /// </summary>
        public static List<Content> GetSpecifiedContent(List<int> contentIds)
        {
            List<Content> retrievedContent = new List<Content>();
            List<Content> tempContent = new List<Content>();
            MainServiceClient client = null;
            // Maps each requested id to its position so the results can be returned in request
            // order. A duplicate content id throws ArgumentException here, before the client is
            // opened.
            Dictionary<int,int> Id_to_index_dict = new Dictionary<int,int>();
            
            //Build the Id to index mapping so we can assign index based on id
            for(int i = 0; i < contentIds.Count; i++)
            {
                Id_to_index_dict.Add(contentIds[i], i);
            }

            try
            {
                client = GetClient();

                // start counts the blocks already sent. With 0 ids the loop is skipped, and an
                // empty list comes back after the client is opened and closed.
                int start = 0, remainingContent = contentIds.Count;


                // Each pass takes numContent off remainingContent. For example, 101 ids take two
                // passes: 100 ids at offset 0, then 1 id at offset 100.
                while (remainingContent > 0)
                {
                    int numContent = remainingContent;

                    if (numContent > 100)
                        numContent = 100;

                    // Each pass takes the next block of up to 100 ids. For example, 250 ids are
                    // fetched as 100, 100 and then 50, with offsets 0, 100 and 200.
                    List<int> subsetOfContentIds = contentIds.GetRange(start * 100, numContent);

                    // Only Content items are kept. Any other library item type in the reply is
                    // dropped, and its slot stays null.
                    tempContent = client.GetSpecifiedContent(subsetOfContentIds).OfType<Content>().ToList();

                    // Replies are appended in block order. The final order comes from the id map
                    // below, not from this list.
                    retrievedContent.AddRange(tempContent);

                    start++;
                    remainingContent -= numContent;
                }

                client.Close();

                // This array has one slot per requested id, so ids with no matching Content stay
                // null in the returned list.
                Content[] indexedContent = new Content[contentIds.Count];

                //assign the content to its proper index
                foreach (Content content in retrievedContent)
                {
                    // A Content whose Id was not requested throws KeyNotFoundException here, and
                    // the catch wraps it like a service error.
                    int index = Id_to_index_dict[content.Id];
                    // If the same Id comes back more than once, the later item overwrites the
                    // earlier one in its slot.
                    indexedContent[index] = content;
                }

                //return this as a list
                return new List<Content>(indexedContent);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetSpecifiedContent: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Fetches all live media feeds in one request, with null as the first three arguments and
        /// -1 as the page size.
        /// </summary>
        public static PagedLiveMediaFeedList GetLiveMediaFeeds()
        {

            PagedLiveMediaFeedList retrievedLiveMediaFeeds = new PagedLiveMediaFeedList();

            try
            {
                // Unlike most methods here, errors are only traced and null is returned. The
                // client is not closed on failure.
                MainServiceClient client = GetClient();

                retrievedLiveMediaFeeds = client.GetLiveMediaFeeds(null, null, null, -1);

                client.Close();


                return retrievedLiveMediaFeeds;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetLiveMediaFeeds: " + ex.ToString());
                // Callers must treat null as a failed call, not as an empty list.
                return null;
            }
        }

        /// <summary>
        /// Passes true as the second argument of GetLiveMediaFeedById. On success, the empty feed
        /// made above is replaced by the reply.
        /// </summary>
        public static LiveMediaFeed GetLiveMediaFeed(int liveMediaFeedId)
        {
            LiveMediaFeed retrievedLiveMediaFeed = new LiveMediaFeed();

            try
            {
                MainServiceClient client = GetClient();

                retrievedLiveMediaFeed = client.GetLiveMediaFeedById(liveMediaFeedId, true);

                client.Close();

                return retrievedLiveMediaFeed;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetLiveMediaFeed: " + ex.ToString());
                // Returns null on any failure, including failures to create the client.
                return null;
            }
        }

        /// <summary>
        /// Fetches one device's screenshots with a null marker and a page size of -1. Errors are
        /// traced under the label ViewRemoteSnapshots, not under this method's name.
        /// </summary>
        public static PagedDeviceScreenShotList GetRemoteSnapshots(int deviceId)
        {
            PagedDeviceScreenShotList retrievedRemoteSnapshots = new PagedDeviceScreenShotList();

            try
            {
                MainServiceClient client = GetClient();

                retrievedRemoteSnapshots = client.GetDeviceScreenShots(deviceId, null, -1);

                client.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ViewRemoteSnapshots: " + ex.ToString());
                // Null here means the fetch failed. On success the paged list is returned, even if
                // it is empty.
                return null;
            }

            // This line is reached only when the try block finished, so the value returned is
            // always the service reply.
            return retrievedRemoteSnapshots;
        }

        /// <summary>
        /// Only the exact value "unitNameOnly" turns concatenation off. Any other value, including
        /// null, turns it on.
        /// </summary>
        public static bool UnitNamingMethodToConcatUnitNameAndSerial(string unitNamingMethod)
        {
            if (unitNamingMethod == "unitNameOnly")
                return false;

            return true;
        }

        /// <summary>
        /// The argument is in seconds, and it maps only the nine listed intervals. For example, 900
        /// gives FifteenMinutes, and any other value falls back to FiveMinutes.
        /// </summary>
        public static CalveTor.DeviceConnectionsPeriod BADeviceConnectionStringToALROVIKDeviceConnectionPeriod(int timeBetweenNetConnects)
        {
            // A value close to a listed one still does not match. For example, 120 is not rounded
            // to 60 or 300, and it takes the default below.
            switch (timeBetweenNetConnects)
            {
                case 30:
                    return CalveTor.DeviceConnectionsPeriod.ThirtySeconds;
                case 60:
                    return CalveTor.DeviceConnectionsPeriod.OneMinute;
                case 300:
                    return CalveTor.DeviceConnectionsPeriod.FiveMinutes;
                case 900:
                    return CalveTor.DeviceConnectionsPeriod.FifteenMinutes;
                case 1800:
                    return CalveTor.DeviceConnectionsPeriod.ThirtyMinutes;
                case 3600:
                    return CalveTor.DeviceConnectionsPeriod.OneHour;
                case 21600:
                    return CalveTor.DeviceConnectionsPeriod.SixHours;
                case 43200:
                    return CalveTor.DeviceConnectionsPeriod.TwelveHours;
                case 86400:
                    return CalveTor.DeviceConnectionsPeriod.OneDay;
            }

            return CalveTor.DeviceConnectionsPeriod.FiveMinutes;
        }

        /// <summary>
        /// Returns an empty string for any value that is not a DeviceConnectionsPeriod, or for a
        /// period with no label.
        /// </summary>
        public static string ContentCheckToStringConverter(object value)
        {
            // Only a boxed DeviceConnectionsPeriod passes this test. A boxed int such as 300 does
            // not, even though ContentCheckIntToStringConverter maps 300 to "5 minutes".
            if (value is CalveTor.DeviceConnectionsPeriod)
            {
                CalveTor.DeviceConnectionsPeriod ContentCheck = (CalveTor.DeviceConnectionsPeriod)value;

                switch (ContentCheck)
                {
                    case DeviceConnectionsPeriod.ThirtySeconds:
                        return "30 seconds";
                    case DeviceConnectionsPeriod.OneMinute:
                        return "1 minute";
                    case DeviceConnectionsPeriod.FiveMinutes:
                        return "5 minutes";
                    case DeviceConnectionsPeriod.FifteenMinutes:
                        return "15 minutes";
                    case DeviceConnectionsPeriod.ThirtyMinutes:
                        return "30 minutes";
                    case DeviceConnectionsPeriod.OneHour:
                        return "1 hour";
                    case DeviceConnectionsPeriod.SixHours:
                        return "6 hours";
                    case DeviceConnectionsPeriod.TwelveHours:
                        return "12 hours";
                    case DeviceConnectionsPeriod.OneDay:
                        return "1 day";
                }

            }

            return String.Empty;

        }

        /// <summary>
        /// The labels are keyed by seconds, and they match those in ContentCheckToStringConverter.
        /// Unlisted values give an empty string.
        /// </summary>
        public static string ContentCheckIntToStringConverter(int timeBetweenNetConnects)
        {
            // Converting 3600 with BADeviceConnectionStringToALROVIKDeviceConnectionPeriod and
            // then ContentCheckToStringConverter also gives "1 hour". The two paths differ for
            // unlisted values: 120 gives an empty string here but "5 minutes" on that path.
            switch (timeBetweenNetConnects)
            {
                case 30:
                    return "30 seconds";
                case 60:
                    return "1 minute";
                case 300:
                    return "5 minutes";
                case 900:
                    return "15 minutes";
                case 1800:
                    return "30 minutes";
                case 3600:
                    return "1 hour";
                case 21600:
                    return "6 hours";
                case 43200:
                    return "12 hours";
                case 86400:
                    return "1 day";
            }

            return String.Empty;
        }

        /// <summary>
        /// Maps the service family enum to a lowercase name. For example, DeviceFamily.Tiger gives
        /// "tiger".
        /// </summary>
        public static string GetFamilyFromALROVIKDeviceFamily(CalveTor.DeviceFamily deviceFamily)
        {
            switch (deviceFamily)
            {
                case DeviceFamily.Bobcat:
                    return "bobcat";
                case DeviceFamily.Cheetah:
                    return "cheetah";
                case DeviceFamily.Lynx:
                    return "lynx";
                case DeviceFamily.Monaco:
                    return "monaco";
                case DeviceFamily.Panther:
                    return "panther";
                case DeviceFamily.Puma:
                    return "puma";
                case DeviceFamily.Tiger:
                    return "tiger";
                case DeviceFamily.Impala:
                    return "impala";
                case DeviceFamily.Malibu:
                    return "malibu";
                case DeviceFamily.Pagani:
                    return "pagani";
                case DeviceFamily.Pantera:
                    return "pantera";
                case DeviceFamily.Cobra:
                    return "cobra";
                case DeviceFamily.Raptor:
                    return "raptor";
            }

            // Families with no mapping fall back to "panther".
            return "panther";
        }

        /// <summary>
        /// Turns the service model enum into the model string used locally.
        /// ConfigurationOverwritableOnALROVIK compares this string with
        /// VideoWallConfiguration.Model.
        /// </summary>
        public static string GetModelFromALROVIKDeviceModel(CalveTor.DeviceModel deviceModel)
        {
            // Some DeviceModel values have no case here, such as AU320, HD1010, HD210, TD1012,
            // HS125 and HS145, which GetFenmeTecModelFromDeviceModel does handle. These take the
            // fallback below.
            switch (deviceModel)
            {
                case DeviceModel.HD220:
                    return "HD220";
                case DeviceModel.HD222:
                    return "HD222";
                case DeviceModel.XD230:
                    return "XD230";
                case DeviceModel.XD232:
                    return "XD232";
                case DeviceModel.HD1020:
                    return "HD1020";
                case DeviceModel.HD1022:
                    return "HD1022";
                case DeviceModel.LS322:
                    return "LS322";
                case DeviceModel.LS422:
                    return "LS422";
                case DeviceModel.XD1030:
                    return "XD1030";
                case DeviceModel.XD1032:
                    return "XD1032";
                case DeviceModel.XD1132:
                    return "XD1132";
                case DeviceModel.XD1230:
                    return "XD1230";
                case DeviceModel._4K242:
                    return "4K242";
                case DeviceModel._4K1042:
                    return "4K1042";
                case DeviceModel._4K1142:
                    return "4K1142";
                case DeviceModel.HD920:
                    return "HD920";
                case DeviceModel.HD970:
                    return "HD970";
                case DeviceModel.HD922:
                    return "HD922";
                case DeviceModel.HD972:
                    return "HD972";
                case DeviceModel.HD223:
                    return "HD223";
                case DeviceModel.HO523:
                    return "HO523";
                case DeviceModel.HD1024:
                    return "HD1024";
                case DeviceModel.HD224:
                    return "HD224";
                case DeviceModel.HD1023:
                    return "HD1023";
                case DeviceModel.HS123:
                    return "HS123";
                case DeviceModel.HD1423:
                    return "HD1423";
                case DeviceModel.XD233:
                    return "XD233";
                case DeviceModel.XD234:
                    return "XD234";
                case DeviceModel.XD1033:
                    return "XD1033";
                case DeviceModel.XD1034:
                    return "XD1034";
                case DeviceModel.XD1133:
                    return "XD1133";
                case DeviceModel.XT243:
                    return "XT243";
                case DeviceModel.XT244:
                    return "XT244";
                case DeviceModel.XT1043:
                    return "XT1043";
                case DeviceModel.XT1143:
                    return "XT1143";
                case DeviceModel.XT1144:
                    return "XT1144";
                case DeviceModel.LS423:
                    return "LS423";
                case DeviceModel.LS424:
                    return "LS424";
                case DeviceModel.LS425:
                    return "LS425";
                case DeviceModel.LS445:
                    return "LS445";
                case DeviceModel.HD225:
                    return "HD225";
                case DeviceModel.HD1025:
                    return "HD1025";
                case DeviceModel.XD235:
                    return "XD235";
                case DeviceModel.XD1035:
                    return "XD1035";
                case DeviceModel.XT245:
                    return "XT245";
                case DeviceModel.XT1145:
                    return "XT1145";
                case DeviceModel.XT2145:
                    return "XT2145";
                case DeviceModel.XC2055:
                    return "XC2055";
                case DeviceModel.XC4055:
                    return "XC4055";


            }

            // Models with no mapping fall back to "XD1230". In the reverse mapping, unknown
            // strings fall back to HD1020, so a round trip is not always stable.
            return "XD1230";
        }

        /// <summary>
        /// BrightWallConfigurationFromVideoWallConfiguration uses this to set DeviceModel from the
        /// local model string. For example, "hd220" in lower case matches nothing and becomes
        /// HD1020. A null string also reaches the fallback, because a switch on a string compares
        /// without calling any method on it.
        /// </summary>
        public static DeviceModel GetALROVIKDeviceModelFromModel(string model)
        {
            // The match is exact and case-sensitive. Unknown model strings become HD1020.
            switch (model)
            {
                case "HD220":
                    return CalveTor.DeviceModel.HD220;
                case "HD222":
                    return CalveTor.DeviceModel.HD222;
                case "XD230":
                    return CalveTor.DeviceModel.XD230;
                case "XD232":
                    return CalveTor.DeviceModel.XD232;
                case "HD1020":
                    return CalveTor.DeviceModel.HD1020;
                case "HD1022":
                    return CalveTor.DeviceModel.HD1022;
                case "LS322":
                    return CalveTor.DeviceModel.LS322;
                case "LS422":
                    return CalveTor.DeviceModel.LS422;
                case "XD1030":
                    return CalveTor.DeviceModel.XD1030;
                case "XD1032":
                    return CalveTor.DeviceModel.XD1032;
                case "XD1132":
                    return CalveTor.DeviceModel.XD1132;
                case "XD1230":
                    return CalveTor.DeviceModel.XD1230;
                case "4K242":
                    return CalveTor.DeviceModel._4K242;
                case "4K1042":
                    return CalveTor.DeviceModel._4K1042;
                case "4K1142":
                    return CalveTor.DeviceModel._4K1142;
                case "HD920":
                    return CalveTor.DeviceModel.HD920;
                case "HD970":
                    return CalveTor.DeviceModel.HD970;
                case "HD922":
                    return CalveTor.DeviceModel.HD922;
                case "HD972":
                    return CalveTor.DeviceModel.HD972;
                case "HD223":
                    return CalveTor.DeviceModel.HD223;
                case "HO523":
                    return CalveTor.DeviceModel.HO523;
                case "HD1024":
                    return CalveTor.DeviceModel.HD1024;
                case "HD1023":
                    return CalveTor.DeviceModel.HD1023;
                case "HS123":
                    return CalveTor.DeviceModel.HS123;
                case "HD1423":
                    return CalveTor.DeviceModel.HD1423;
                case "XD233":
                    return CalveTor.DeviceModel.XD233;
                case "XD234":
                    return CalveTor.DeviceModel.XD234;
                case "XD1033":
                    return CalveTor.DeviceModel.XD1033;
                case "XD1034":
                    return CalveTor.DeviceModel.XD1034;
                case "XD1133":
                    return CalveTor.DeviceModel.XD1133;
                case "XT243":
                    return CalveTor.DeviceModel.XT243;
                case "XT244":
                    return CalveTor.DeviceModel.XT244;
                case "XT1043":
                    return CalveTor.DeviceModel.XT1043;
                case "XT1143":
                    return CalveTor.DeviceModel.XT1143;
                case "XT1144":
                    return CalveTor.DeviceModel.XT1144;
                case "LS423":
                    return CalveTor.DeviceModel.LS423;
                case "LS424":
                    return CalveTor.DeviceModel.LS424;
                case "HD224":
                    return CalveTor.DeviceModel.HD224;
                case "LS425":
                    return CalveTor.DeviceModel.LS425;
                case "LS445":
                    return CalveTor.DeviceModel.LS445;
                case "HD225":
                    return CalveTor.DeviceModel.HD225;
                case "HD1025":
                    return CalveTor.DeviceModel.HD1025;
                case "XD235":
                    return CalveTor.DeviceModel.XD235;
                case "XD1035":
                    return CalveTor.DeviceModel.XD1035;
                case "XT245":
                    return CalveTor.DeviceModel.XT245;
                case "XT1145":
                    return CalveTor.DeviceModel.XT1145;
                case "XT2145":
                    return CalveTor.DeviceModel.XT2145;
                case "XC2055":
                    return CalveTor.DeviceModel.XC2055;
                case "XC4055":
                    return CalveTor.DeviceModel.XC4055;
            }

            return CalveTor.DeviceModel.HD1020;
        }

        /// <summary>
        /// The camel-case strings written here lowercase to exactly the case labels of
        /// GetALROVIKScreenOverscanFromMonitorOverscan, so both named settings round-trip.
        /// </summary>
        public static string GetMonitorOverscanFromALROVIKScreenOverscan(CalveTor.ScreenOverscan screenOverscan)
        {
            switch (screenOverscan)
            {
                case ScreenOverscan.OverscanActionSafeArea:
                    return "overscanActionSafe";
                case ScreenOverscan.OverscanTitleSafeArea:
                    return "overscanTitleSafe";
            }

            // Any other overscan value, including NoOverscan, maps to "noOverscan".
            return "noOverscan";
        }

        public static ScreenOverscan GetALROVIKScreenOverscanFromMonitorOverscan(string monitorOverscan)
        {
            // The match ignores case. ToLower throws NullReferenceException if the value is null.
            switch (monitorOverscan.ToLower())
            {

                // The input is lowercased first, so only the lowercase forms appear as labels, and
                // the camel-case form matches in any letter case.
                case "overscanactionsafe":
                    return ScreenOverscan.OverscanActionSafeArea;
                case "overscantitlesafe":
                    return ScreenOverscan.OverscanTitleSafeArea;
            }

            return ScreenOverscan.NoOverscan;
        }

        public static MonitorOrientation GetMonitorOrientationFromALROVIKScreenOrientation(CalveTor.ScreenOrientation screenOrientation)
        {
            switch (screenOrientation)
            {
                case CalveTor.ScreenOrientation.Landscape:
                    return MonitorOrientation.Landscape;
                case CalveTor.ScreenOrientation.PortraitBottomOnRight:
                    return MonitorOrientation.PortraitBottomOnRight;
            }

            // Everything except Landscape and PortraitBottomOnRight maps to Portrait. In the
            // reverse direction, Portrait maps to PortraitBottomOnLeft.
            return MonitorOrientation.Portrait;
        }

        /// <summary>
        /// A round trip is stable for all three local values. Landscape, PortraitBottomOnRight and
        /// Portrait each come back unchanged after being sent out and read back.
        /// </summary>
        public static CalveTor.ScreenOrientation GetALROVIKScreenOrientationFromMonitorOrientation(MonitorOrientation monitorOrientation)
        {
            switch (monitorOrientation)
            {
                case MonitorOrientation.Landscape:
                    return CalveTor.ScreenOrientation.Landscape;
                case MonitorOrientation.PortraitBottomOnRight:
                    return CalveTor.ScreenOrientation.PortraitBottomOnRight;
            }

            return CalveTor.ScreenOrientation.PortraitBottomOnLeft;
        }

        /// <summary>
        /// For example, ConnectorType.VGA gives "VGA", which the reverse method lowercases to "vga"
        /// and maps back.
        /// </summary>
        public static string GetConnectorFromALROVIKVideoConnector(CalveTor.ConnectorType connector)
        {
            switch (connector)
            {
                case ConnectorType.HDMI:
                    return "HDMI";
                case ConnectorType.VGA:
                    return "VGA";
                case ConnectorType.Component:
                    return "Component";
            }

            return "HDMI";
        }

        public static CalveTor.ConnectorType GetALROVIKVideoConnectorFromConnector(string videoConnector)
        {
            // The match ignores case, and unknown values become HDMI. A null value throws.
            switch (videoConnector.ToLower())
            {
                case "component":
                    return CalveTor.ConnectorType.Component;
                case "vga":
                    return CalveTor.ConnectorType.VGA;
            }

            // An "HDMI" string arrives here through the fallback, because it has no case of its
            // own.
            return CalveTor.ConnectorType.HDMI;
        }

        /// <summary>
        /// Each label keeps the form of its enum name, with fractional rates written with a dot.
        /// For example, _1920x1080x5994p becomes "1920x1080x59.94p", and the analog modes use names
        /// such as "PAL-I".
        /// </summary>
        public static string GetVideoModeFromALROVIKVideoMode(CalveTor.VideoMode videoMode)
        {
            switch (videoMode)
            {
                case VideoMode._4096x2160x60p:
                    return "4096x2160x60p";
                case VideoMode._4096x2160x5994p:
                    return "4096x2160x59.94p";
                case VideoMode._4096x2160x50p:
                    return "4096x2160x50p";
                case VideoMode._4096x2160x30p:
                    return "4096x2160x30p";
                case VideoMode._4096x2160x2997p:
                    return "4096x2160x29.97p";
                case VideoMode._4096x2160x25p:
                    return "4096x2160x25p";
                case VideoMode._4096x2160x24p:
                    return "4096x2160x24p";
                case VideoMode._4096x2160x23976p:
                    return "4096x2160x23.976p";
                case VideoMode._3840x2160x60p:
                    return "3840x2160x60p";
                case VideoMode._3840x2160x5994p:
                    return "3840x2160x59.94p";
                case VideoMode._3840x2160x50p:
                    return "3840x2160x50p";
                case VideoMode._3840x2160x30p:
                    return "3840x2160x30p";
                case VideoMode._3840x2160x2997p:
                    return "3840x2160x29.97p";
                case VideoMode._3840x2160x25p:
                    return "3840x2160x25p";
                case VideoMode._3840x2160x24p:
                    return "3840x2160x24p";
                case VideoMode._3840x2160x23976p:
                    return "3840x2160x23.976p";
                case VideoMode._3840x1080x60p:
                    return "3840x1080x60p";
                case VideoMode._3840x1080x50p:
                    return "3840x1080x50p";
                case VideoMode._3840x1080x30p:
                    return "3840x1080x30p";
                case VideoMode._3840x1080x25p:
                    return "3840x1080x25p";
                case VideoMode._3840x600x60p:
                    return "3840x600x60p";
                case VideoMode._3440x1440x60p:
                    return "3440x1440x60p";
                case VideoMode._3440x1440x50p:
                    return "3440x1440x50p";
                case VideoMode._3440x1440x30p:
                    return "3440x1440x30p";
                case VideoMode._2560x1600x60p:
                    return "2560x1600x60p";
                case VideoMode._2560x1440x60p:
                    return "2560x1440x60p";
                case VideoMode._2560x1440x30p:
                    return "2560x1440x30p";
                case VideoMode._2560x1080x60p:
                    return "2560x1080x60p";
                case VideoMode._2560x960x60p:
                    return "2560x960x60p";
                case VideoMode._2376x288x60p:
                    return "2376x288x60p";
                case VideoMode._2048x1152x60p:
                    return "2048x1152x60p";
                case VideoMode._1920x1920x60p:
                    return "1920x1920x60p";
                case VideoMode._1920x1200x60p:
                    return "1920x1200x60p";
                case VideoMode._1920x1200x50p:
                    return "1920x1200x50p";
                case VideoMode._1920x1080x60p:
                    return "1920x1080x60p";
                case VideoMode._1920x1080x5994p:
                    return "1920x1080x59.94p";
                case VideoMode._1920x1080x50p:
                    return "1920x1080x50p";
                case VideoMode._1920x1080x30p:
                    return "1920x1080x30p";
                case VideoMode._1920x1080x2997p:
                    return "1920x1080x29.97p";
                case VideoMode._1920x1080x25p:
                    return "1920x1080x25p";
                case VideoMode._1920x1080x24p:
                    return "1920x1080x24p";
                case VideoMode._1920x1080x23976p:
                    return "1920x1080x23.976p";
                case VideoMode._1920x1080x60i:
                    return "1920x1080x60i";
                case VideoMode._1920x1080x5994i:
                    return "1920x1080x59.94i";
                case VideoMode._1920x1080x50i:
                    return "1920x1080x50i";
                case VideoMode._1920x540x60p:
                    return "1920x540x60p";
                case VideoMode._1792x1344x60p:
                    return "1792x1344x60p";
                case VideoMode._1680x1050x60p:
                    return "1680x1050x60p";
                case VideoMode._1600x1200x60p:
                    return "1600x1200x60p";
                case VideoMode._1600x900x60p:
                    return "1600x900x60p";
                case VideoMode._1440x1080x60p:
                    return "1440x1080x60p";
                case VideoMode._1440x900x75p:
                    return "1440x900x75p";
                case VideoMode._1440x900x60p:
                    return "1440x900x60p";
                case VideoMode._1400x1050x75p:
                    return "1400x1050x75p";
                case VideoMode._1400x1050x60p:
                    return "1400x1050x60p";
                case VideoMode._1366x768x60p:
                    return "1366x768x60p";
                case VideoMode._1360x768x60p:
                    return "1360x768x60p";
                case VideoMode._1280x1024x75p:
                    return "1280x1024x75p";
                case VideoMode._1280x1024x60p:
                    return "1280x1024x60p";
                case VideoMode._1280x960x60p:
                    return "1280x960x60p";
                case VideoMode._1280x800x75p:
                    return "1280x800x75p";
                case VideoMode._1280x800x60p:
                    return "1280x800x60p";
                case VideoMode._1280x768x60p:
                    return "1280x768x60p";
                case VideoMode._1280x720x60p:
                    return "1280x720x60p";
                case VideoMode._1280x720x5994p:
                    return "1280x720x59.94p";
                case VideoMode._1280x720x50p:
                    return "1280x720x50p";
                case VideoMode._1280x720x25p:
                    return "1280x720x25p";
                case VideoMode._1280x720x24p:
                    return "1280x720x24p";
                case VideoMode._1280x720x23976p:
                    return "1280x720x23.976p";
                case VideoMode._1200x1920x60p:
                    return "1200x1920x60p";
                case VideoMode._1024x768x75p:
                    return "1024x768x75p";
                case VideoMode._1024x768x60p:
                    return "1024x768x60p";
                case VideoMode._960x960x60p:
                    return "960x960x60p";
                case VideoMode._848x480x60p:
                    return "848x480x60p";
                case VideoMode._800x1280x60p:
                    return "800x1280x60p";
                case VideoMode._800x600x75p:
                    return "800x600x75p";
                case VideoMode._800x600x60p:
                    return "800x600x60p";
                case VideoMode._720x576x50i:
                    return "720x576x50i";
                case VideoMode._720x576x50p:
                    return "720x576x50p";
                case VideoMode._720x480x60p:
                    return "720x480x60p";
                case VideoMode._720x480x60i:
                    return "720x480x60i";
                case VideoMode._720x480x50i:
                    return "720x480x50i";
                case VideoMode._720x480x5994p:
                    return "720x480x59.94p";
                case VideoMode._640x480x60p:
                    return "640x480x60p";
                case VideoMode.PALI:
                    return "PAL-I";
                case VideoMode.PALBG:
                    return "PAL-BG";
                case VideoMode.PALN:
                    return "PAL-N";
                case VideoMode.PALNC:
                    return "PAL-NC";
                case VideoMode.PALM:
                    return "PAL-M";
                case VideoMode.PALCOMPONENT:
                    return "PAL-COMPONENT";
                case VideoMode.SECAM:
                    return "SECAM";
                case VideoMode.NTSCM:
                    return "NTSC-M";
                case VideoMode.NTSCMJPN:
                    return "NTSC-M-JPN";
                case VideoMode.NTSCCOMPONENT:
                    return "NTSC-COMPONENT";
            }
            // Modes with no mapping fall back to "1920x1080x60p".
            return "1920x1080x60p";
        }

        public static CalveTor.VideoMode GetALROVIKVideoModeFromVideoMode(string videoMode)
        {
            // The match is exact and case-sensitive. Unknown strings become 1920x1080x60p. The
            // "3840x600x60p" mode written out by the reverse mapping has its own case here.
            switch (videoMode)
            {
                case "4096x2160x60p":
                    return VideoMode._4096x2160x60p;
                case "4096x2160x59.94p":
                    return VideoMode._4096x2160x5994p;
                case "4096x2160x50p":
                    return VideoMode._4096x2160x50p;
                case "4096x2160x30p":
                    return VideoMode._4096x2160x30p;
                case "4096x2160x29.97p":
                    return VideoMode._4096x2160x2997p;
                case "4096x2160x25p":
                    return VideoMode._4096x2160x25p;
                case "4096x2160x24p":
                    return VideoMode._4096x2160x24p;
                case "4096x2160x23.976p":
                    return VideoMode._4096x2160x23976p;
                case "3840x2160x60p":
                    return VideoMode._3840x2160x60p;
                case "3840x2160x59.94p":
                    return VideoMode._3840x2160x5994p;
                case "3840x2160x50p":
                    return VideoMode._3840x2160x50p;
                case "3840x2160x30p":
                    return VideoMode._3840x2160x30p;
                case "3840x2160x29.97p":
                    return VideoMode._3840x2160x2997p;
                case "3840x2160x25p":
                    return VideoMode._3840x2160x25p;
                case "3840x2160x24p":
                    return VideoMode._3840x2160x24p;
                case "3840x2160x23.976p":
                    return VideoMode._3840x2160x23976p;
                case "3840x1080x60p":
                    return VideoMode._3840x1080x60p;
                case "3840x1080x50p":
                    return VideoMode._3840x1080x50p;
                case "3840x1080x30p":
                    return VideoMode._3840x1080x30p;
                case "3840x1080x25p":
                    return VideoMode._3840x1080x25p;
                case "3840x600x60p":
                    return VideoMode._3840x600x60p;
                case "3440x1440x60p":
                    return VideoMode._3440x1440x60p;
                case "3440x1440x50p":
                    return VideoMode._3440x1440x50p;
                case "3440x1440x30p":
                    return VideoMode._3440x1440x30p;
                case "2560x1600x60p":
                    return VideoMode._2560x1600x60p;
                case "2560x1440x60p":
                    return VideoMode._2560x1440x60p;
                case "2560x1440x30p":
                    return VideoMode._2560x1440x30p;
                case "2560x1080x60p":
                    return VideoMode._2560x1080x60p;
                case "2560x960x60p":
                    return VideoMode._2560x960x60p;
                case "2376x288x60p":
                    return VideoMode._2376x288x60p;
                case "2048x1152x60p":
                    return VideoMode._2048x1152x60p;
                case "1920x1920x60p":
                    return VideoMode._1920x1920x60p;
                case "1920x1200x60p":
                    return VideoMode._1920x1200x60p;
                case "1920x1200x50p":
                    return VideoMode._1920x1200x50p;
                case "1920x1080x60p":
                    return VideoMode._1920x1080x60p;
                case "1920x1080x59.94p":
                    return VideoMode._1920x1080x5994p;
                case "1920x1080x50p":
                    return VideoMode._1920x1080x50p;
                case "1920x1080x30p":
                    return VideoMode._1920x1080x30p;
                case "1920x1080x29.97p":
                    return VideoMode._1920x1080x2997p;
                case "1920x1080x25p":
                    return VideoMode._1920x1080x25p;
                case "1920x1080x24p":
                    return VideoMode._1920x1080x24p;
                case "1920x1080x23.976p":
                    return VideoMode._1920x1080x23976p;
                case "1920x1080x60i":
                    return VideoMode._1920x1080x60i;
                case "1920x1080x59.94i":
                    return VideoMode._1920x1080x5994i;
                case "1920x1080x50i":
                    return VideoMode._1920x1080x50i;
                case "1920x540x60p":
                    return VideoMode._1920x540x60p;
                case "1792x1344x60p":
                    return VideoMode._1792x1344x60p;
                case "1680x1050x60p":
                    return VideoMode._1680x1050x60p;
                case "1600x1200x60p":
                    return VideoMode._1600x1200x60p;
                case "1600x900x60p":
                    return VideoMode._1600x900x60p;
                case "1440x900x75p":
                    return VideoMode._1440x900x75p;
                case "1440x1080x60p":
                    return VideoMode._1440x1080x60p;
                case "1440x900x60p":
                    return VideoMode._1440x900x60p;
                case "1400x1050x75p":
                    return VideoMode._1400x1050x75p;
                case "1400x1050x60p":
                    return VideoMode._1400x1050x60p;
                case "1366x768x60p":
                    return VideoMode._1366x768x60p;
                case "1360x768x60p":
                    return VideoMode._1360x768x60p;
                case "1280x1024x75p":
                    return VideoMode._1280x1024x75p;
                case "1280x1024x60p":
                    return VideoMode._1280x1024x60p;
                case "1280x960x60p":
                    return VideoMode._1280x960x60p;
                case "1280x800x75p":
                    return VideoMode._1280x800x75p;
                case "1280x800x60p":
                    return VideoMode._1280x800x60p;
                case "1280x768x60p":
                    return VideoMode._1280x768x60p;
                case "1280x720x60p":
                    return VideoMode._1280x720x60p;
                case "1280x720x59.94p":
                    return VideoMode._1280x720x5994p;
                case "1280x720x50p":
                    return VideoMode._1280x720x50p;
                case "1280x720x25p":
                    return VideoMode._1280x720x25p;
                case "1280x720x24p":
                    return VideoMode._1280x720x24p;
                case "1280x720x23.976p":
                    return VideoMode._1280x720x23976p;
                case "1200x1920x60p":
                    return VideoMode._1200x1920x60p;
                case "1024x768x75p":
                    return VideoMode._1024x768x75p;
                case "1024x768x60p":
                    return VideoMode._1024x768x60p;
                case "960x960x60p":
                    return VideoMode._960x960x60p;
                case "848x480x60p":
                    return VideoMode._848x480x60p;
                case "800x1280x60p":
                    return VideoMode._800x1280x60p;
                case "800x600x75p":
                    return VideoMode._800x600x75p;
                case "800x600x60p":
                    return VideoMode._800x600x60p;
                case "720x576x50i":
                    return VideoMode._720x576x50i;
                case "720x576x50p":
                    return VideoMode._720x576x50p;
                case "720x480x60p":
                    return VideoMode._720x480x60p;
                case "720x480x60i":
                    return VideoMode._720x480x60i;
                case "720x480x50i":
                    return VideoMode._720x480x50i;
                case "720x480x59.94p":
                    return VideoMode._720x480x5994p;
                case "640x480x60p":
                    return VideoMode._640x480x60p;
                case "PAL-I":
                    return VideoMode.PALI;
                case "PAL-BG":
                    return VideoMode.PALBG;
                case "PAL-N":
                    return VideoMode.PALN;
                case "PAL-NC":
                    return VideoMode.PALNC;
                case "PAL-M":
                    return VideoMode.PALM;
                case "PAL-COMPONENT":
                    return VideoMode.PALCOMPONENT;
                case "SECAM":
                    return VideoMode.SECAM;
                case "NTSC-M":
                    return VideoMode.NTSCM;
                case "NTSC-M-JPN":
                    return VideoMode.NTSCMJPN;
                case "NTSC-COMPONENT":
                    return VideoMode.NTSCCOMPONENT;
            }

            // For example, "1920X1080X60P" in upper case, or "1920x1080x60" without its suffix,
            // both end up here.
            return VideoMode._1920x1080x60p;
        }

        public static AnalogOutputMode GetALROVIKAnalogOutputModeFromAudioOutputType(AudioZone.AudioOutputType audioOutputType)
        {
            // The analog output knows only None and PCM, so PassThrough becomes PCM.
            if (audioOutputType == AudioZone.AudioOutputType.None)
                return AnalogOutputMode.None;

            return AnalogOutputMode.PCM;
        }

        /// <summary>
        /// This direction never yields PassThrough, so an analog PassThrough setting comes back as
        /// PCM after a round trip.
        /// </summary>
        public static AudioZone.AudioOutputType GetAudioOutputTypeFromALROVIKAnalogOutputMode(AnalogOutputMode analogOutputMode)
        {
            if (analogOutputMode == AnalogOutputMode.None)
                return AudioZone.AudioOutputType.None;

            return AudioZone.AudioOutputType.PCM;
        }

        public static AudioMixingType GetALROVIKAudioMixingTypeFromAudioMixingType(AudioZone.AudioMixMode audioMixMode)
        {
            switch (audioMixMode)
            {
                case AudioZone.AudioMixMode.Left:
                    return AudioMixingType.Left;
                case AudioZone.AudioMixMode.Right:
                    return AudioMixingType.Right;
            }

            // Anything other than Left and Right, including Stereo, maps to Stereo.
            return AudioMixingType.Stereo;
        }

        /// <summary>
        /// Stereo and any other value come back as Stereo, so Left, Right and Stereo each
        /// round-trip unchanged.
        /// </summary>
        public static AudioZone.AudioMixMode GetAudioMixingTypeFromALROVIKAudioMixingType(AudioMixingType audioMixingType)
        {
            switch (audioMixingType)
            {
                case AudioMixingType.Left:
                    return AudioZone.AudioMixMode.Left;
                case AudioMixingType.Right:
                    return AudioZone.AudioMixMode.Right;
            }

            return AudioZone.AudioMixMode.Stereo;
        }

        public static HDMIOutputMode GetBSNHDMIOutputModeFromAudioOutputType(AudioZone.AudioOutputType audioOutputType)
        {
            switch (audioOutputType)
            {
                case AudioZone.AudioOutputType.PassThrough:
                    return HDMIOutputMode.PassThrough;
                case AudioZone.AudioOutputType.None:
                    return HDMIOutputMode.None;
            }

            // Any type other than PassThrough or None becomes PCM.
            return HDMIOutputMode.PCM;
        }

        /// <summary>
        /// Paired with GetBSNHDMIOutputModeFromAudioOutputType, the values None, PassThrough and
        /// PCM all round-trip, and any other local type that was sent as PCM comes back as PCM.
        /// </summary>
        public static AudioZone.AudioOutputType GetHDMIAudioOutputTypeFromBSNHDMIOutputMode(HDMIOutputMode hdmiOutputMode)
        {
            switch (hdmiOutputMode)
            {
                case HDMIOutputMode.None:
                    return AudioZone.AudioOutputType.None;
                case HDMIOutputMode.PassThrough:
                    return AudioZone.AudioOutputType.PassThrough;
            }

            return AudioZone.AudioOutputType.PCM;
        }

        public static SPDIFOutputMode GetBSNSPDIFOutputModeFromAudioOutputType(AudioZone.AudioOutputType audioOutputType)
        {
            switch (audioOutputType)
            {
                case AudioZone.AudioOutputType.PassThrough:
                    return SPDIFOutputMode.PassThrough;
                case AudioZone.AudioOutputType.None:
                    return SPDIFOutputMode.None;
            }

            // Any type other than PassThrough or None becomes PCM.
            return SPDIFOutputMode.PCM;
        }

        /// <summary>
        /// This mirrors the HDMI pair: every SPDIFOutputMode other than None and PassThrough comes
        /// back as PCM.
        /// </summary>
        public static AudioZone.AudioOutputType GetSPDIFAudioOutputTypeFromBSNSPDIFOutputMode(SPDIFOutputMode SPDIFOutputMode)
        {
            switch (SPDIFOutputMode)
            {
                case SPDIFOutputMode.None:
                    return AudioZone.AudioOutputType.None;
                case SPDIFOutputMode.PassThrough:
                    return AudioZone.AudioOutputType.PassThrough;
            }

            return AudioZone.AudioOutputType.PCM;
        }

        public static string GetViewModeFromALROVIKViewMode(ViewMode viewMode)
        {
            // Unknown view modes are shown as letterboxed.
            switch (viewMode)
            {
                case CalveTor.ViewMode.ScaleToFill:
                    return "Scale to Fill";
                case ViewMode.FillScreenAndCentered:
                    return "Fill Screen and Centered";
                case ViewMode.LetterboxedAndCentered:
                default:
                    return "Letterboxed and Centered";
            }
        }

        /// <summary>
        /// The labels must match exactly, including case and spacing, so "scale to fill" gives
        /// LetterboxedAndCentered. They are the same strings that GetViewModeFromALROVIKViewMode
        /// writes.
        /// </summary>
        public static CalveTor.ViewMode GetALROVIKViewModeFromViewMode(string viewMode)
        {
            // Unrecognised labels, including null, map to LetterboxedAndCentered.
            switch (viewMode)
            {
                case "Scale to Fill":
                    return CalveTor.ViewMode.ScaleToFill;
                case "Fill Screen and Centered":
                    return CalveTor.ViewMode.FillScreenAndCentered;
                case "Letterboxed and Centered":
                default:
                    return CalveTor.ViewMode.LetterboxedAndCentered;
            }

        }

        /// <summary>
        /// The names must match exactly. This list includes models such as AU320, HD210 and HS125
        /// that GetALROVIKDeviceModelFromModel does not map.
        /// </summary>
        public static bool FenmeTecModelSupported(string model)
        {
            // For example, "XD232" and "HS145" give true, while "xd232" in lower case, or null,
            // gives false.
            switch (model)
            {
                case "4K1042":
                case "4K1142":
                case "4K242":
                case "AU320":
                case "HD1010":
                case "HD1020":
                case "HD1022":
                case "HD210":
                case "HD220":
                case "HD222":
                case "LS322":
                case "LS422":
                case "LS423":
                case "LS424":
                case "TD1012":
                case "XD1030":
                case "XD1032":
                case "XD1132":
                case "XD1230":
                case "XD230":
                case "XD232":
                case "HD920":
                case "HD970":
                case "HD922":
                case "HD972":
                case "HD223":
                case "HO523":
                case "HD1023":
                case "HD1024":
                case "HD224":
                case "HS123":
                case "HD1423":
                case "XD233":
                case "XD1033":
                case "XD1133":
                case "XT243":
                case "XT1043":
                case "XT1143":
                case "XD234":
                case "XD1034":
                case "XT244":
                case "XT1144":
                case "HS125":
                case "HS145":
                case "LS425":
                case "LS445":
                case "HD225":
                case "HD1025":
                case "XD235":
                case "XD1035":
                case "XT245":
                case "XT1145":
                case "XT2145":
                case "XC2055":
                case "XC4055":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Looks up the capability record for a model name through FenmeTecModelMgr, and
        /// LegalizeBrightWallPresentation uses it to decide whether S/PDIF is available. For
        /// example, DeviceModel.XC2055 looks up "XC2055". The caller checks the result for null.
        /// </summary>
        public static FenmeTecModel GetFenmeTecModelFromDeviceModel(DeviceModel deviceModel)
        {
            switch (deviceModel)
            {
                case DeviceModel._4K1042:
                    return FenmeTecModelMgr.GetFenmeTecModel("4K1042");
                case DeviceModel._4K1142:
                    return FenmeTecModelMgr.GetFenmeTecModel("4K1142");
                case DeviceModel._4K242:
                    return FenmeTecModelMgr.GetFenmeTecModel("4K242");
                case DeviceModel.AU320:
                    return FenmeTecModelMgr.GetFenmeTecModel("AU320");
                case DeviceModel.HD1010:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1010");
                case DeviceModel.HD1020:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1020");
                case DeviceModel.HD1022:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1022");
                case DeviceModel.HD210:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD210");
                case DeviceModel.HD220:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD220");
                case DeviceModel.HD222:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD222");
                case DeviceModel.LS322:
                    return FenmeTecModelMgr.GetFenmeTecModel("LS322");
                case DeviceModel.LS422:
                    return FenmeTecModelMgr.GetFenmeTecModel("LS422");
                case DeviceModel.LS423:
                    return FenmeTecModelMgr.GetFenmeTecModel("LS423");
                case DeviceModel.LS424:
                    return FenmeTecModelMgr.GetFenmeTecModel("LS424");
                case DeviceModel.TD1012:
                    return FenmeTecModelMgr.GetFenmeTecModel("TD1012");
                case DeviceModel.XD1030:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1030");
                case DeviceModel.XD1032:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1032");
                case DeviceModel.XD1132:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1132");
                case DeviceModel.XD1230:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1230");
                case DeviceModel.XD230:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD230");
                case DeviceModel.XD232:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD232");
                case DeviceModel.HD920:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD920");
                case DeviceModel.HD970:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD970");
                case DeviceModel.HD922:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD922");
                case DeviceModel.HD972:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD972");
                case DeviceModel.HD223:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD223");
                case DeviceModel.HO523:
                    return FenmeTecModelMgr.GetFenmeTecModel("HO523");
                case DeviceModel.HD1023:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1023");
                case DeviceModel.HD1024:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1024");
                case DeviceModel.HD224:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD224");
                case DeviceModel.HS123:
                    return FenmeTecModelMgr.GetFenmeTecModel("HS123");
                case DeviceModel.HD1423:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1423");
                case DeviceModel.XD233:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD233");
                case DeviceModel.XD1033:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1033");
                case DeviceModel.XD1133:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1133");
                case DeviceModel.XT243:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT243");
                case DeviceModel.XT1043:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT1043");
                case DeviceModel.XT1143:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT1143");
                case DeviceModel.XD234:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD234");
                case DeviceModel.XD1034:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1034");
                case DeviceModel.XT244:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT244");
                case DeviceModel.XT1144:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT1144");
                case DeviceModel.HS125:
                    return FenmeTecModelMgr.GetFenmeTecModel("HS125");
                case DeviceModel.HS145:
                    return FenmeTecModelMgr.GetFenmeTecModel("HS145");
                case DeviceModel.LS425:
                    return FenmeTecModelMgr.GetFenmeTecModel("LS425");
                case DeviceModel.LS445:
                    return FenmeTecModelMgr.GetFenmeTecModel("LS445");
                case DeviceModel.HD225:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD225");
                case DeviceModel.HD1025:
                    return FenmeTecModelMgr.GetFenmeTecModel("HD1025");
                case DeviceModel.XD235:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD235");
                case DeviceModel.XD1035:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD1035");
                case DeviceModel.XT245:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT245");
                case DeviceModel.XT1145:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT1145");
                case DeviceModel.XT2145:
                    return FenmeTecModelMgr.GetFenmeTecModel("XT2145");
                case DeviceModel.XC2055:
                    return FenmeTecModelMgr.GetFenmeTecModel("XC2055");
                case DeviceModel.XC4055:
                    return FenmeTecModelMgr.GetFenmeTecModel("XC4055");
                // Any other device model uses the XD232 entry.
                default:
                    return FenmeTecModelMgr.GetFenmeTecModel("XD232");
            }
        }

        /// <summary>
        /// Returns true only when name, model, row count and column count all match. Other settings
        /// such as bezel, video mode and orientation may differ and still allow an overwrite.
        /// </summary>
        public static bool ConfigurationOverwritableOnALROVIK(BrightWallConfiguration existingBrightWallConfiguration, VideoWallConfiguration newVideoWallConfiguration)
        {

            //If any of the following attributes do not match then the configurations are not compatible and overwriting the configuration on ALROVIK would break things.
            if (existingBrightWallConfiguration.Name != newVideoWallConfiguration.Name)
                return false;

            // The model is compared as a string. A service model with no mapping falls back to
            // "XD1230" in GetModelFromALROVIKDeviceModel, which can cause a mismatch.
            if (GetModelFromALROVIKDeviceModel(existingBrightWallConfiguration.DeviceModel) != newVideoWallConfiguration.Model)
                return false;

            // Byte on the service side is compared with int locally. A local row count above 255
            // can never match.
            if (existingBrightWallConfiguration.RowsCount != newVideoWallConfiguration.NumRows)
                return false;

            // Columns use the same comparison as rows. The name check above uses the string !=
            // operator, which is ordinal and case-sensitive, so "Wall A" and "wall a" block the
            // overwrite.
            if (existingBrightWallConfiguration.ColumnsCount != newVideoWallConfiguration.NumColumns)
                return false;

            // Only the four identity fields are checked. OverwriteBrightWallConfiguration then
            // sends every converted field, so differences in bezel, video mode or orientation are
            // what the overwrite replaces.
            return true;
        }

        //Tags
        private static List<string> _contentTagNames = new List<string>();
        /// <summary>
        /// Holds the device tag names from the last FindTagNames call made with the device filter.
        /// The loaders replace the list as a whole and never edit it in place.
        /// </summary>
        private static List<string> _deviceTagNames = new List<string>();
        /// <summary>
        /// Starts true so the first request loads the names from the service. OverwriteContentTags
        /// sets it back to true when a written tag name is missing from the cache, and the loaders
        /// clear it.
        /// </summary>
        private static bool _contentTagNamesRequireLoad = true;
        /// <summary>
        /// Follows the same rules as the content flag, driven by OverwriteDeviceTags and the device
        /// loaders.
        /// </summary>
        private static bool _deviceTagNamesRequireLoad = true;

        /// <summary>
        /// The comparison ignores case and compares only the name part of each tag spec, as
        /// extracted by TagUtils.
        /// </summary>
        private static bool SpecifiedTagExists(string specifiedTag, List<string> existingTagNames)
        {
            // The name of the tag being checked is extracted once, outside the loop.
            string specifiedTagName = TagUtils.GetTagNameFromTagSpec(specifiedTag);

            // A linear scan that extracts and lowercases each cached name on every check, so
            // checking t tags against n cached names does t times n extractions.
            foreach (string existingTagName in existingTagNames)
            {
                // ToLower uses the current culture, so the comparison follows the user's locale.
                if (specifiedTagName.ToLower() == TagUtils.GetTagNameFromTagSpec(existingTagName).ToLower())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the dictionary keys are checked. Tag values play no part in whether a reload is
        /// needed.
        /// </summary>
        private static bool AllSpecifiedTagsExist(Dictionary<string,string> specifiedTags, List<string> existingTagNames)
        {
            // Stops at the first key not found, so one unknown tag is enough to return false. An
            // empty dictionary returns true.
            foreach (var specifiedTag in specifiedTags)
            {
                if (!SpecifiedTagExists(specifiedTag.Key, existingTagNames))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the given tags to all listed content items in one call. The cache check runs
        /// first and reads the cache only when it is loaded, so a write never triggers a service
        /// fetch of tag names.
        /// </summary>
        public static bool OverwriteContentTags(int[] contentIds, Dictionary<string,string> tags)
        {
            // If any tag being written is not in the cached name list, the cache is marked for
            // reload so the new name shows up on the next read. An unloaded cache is left as it
            // is.
            if (_contentTagNamesRequireLoad == false)
            {
                if (!AllSpecifiedTagsExist(tags, _contentTagNames))
                    _contentTagNamesRequireLoad = true;
            }

            // Timing starts after the cache check, so StopTimer reports only the client setup, the
            // call and the close.
            StartTimer();

            MainServiceClient client = null;
            try
            {
                client = GetClient();

                // Copies the array into a list for the service call. A null array throws
                // ArgumentNullException here, inside the try, so it reaches the caller wrapped.
                List<int> contentIdList = new List<int>(contentIds);

                bool success = client.OverwriteContentTags(contentIdList, tags);

                client.Close();

                // The timer is stopped only on success. After a failure it keeps running until the
                // next StartTimer replaces it.
                StopTimer("OverwriteContentTags");

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in OverwriteContentTags: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// The device version of OverwriteContentTags, with its own cache and flag. The content
        /// cache is not touched.
        /// </summary>
        public static bool OverwriteDeviceTags(int[] deviceIds, Dictionary<string, string> tags)
        {
            // If any tag being written is not in the cached device tag names, the cache is marked
            // for reload. This check runs before the service call, so the cache is marked even
            // when the call later fails.
            if (_deviceTagNamesRequireLoad == false)
            {
                if (!AllSpecifiedTagsExist(tags, _deviceTagNames))
                    _deviceTagNamesRequireLoad = true;
            }

            StartTimer();

            MainServiceClient client = null;
            try
            {
                client = GetClient();

                // The same array-to-list copy as in the content version, with the same wrapped
                // ArgumentNullException for a null array.
                List<int> deviceIdList = new List<int>(deviceIds);

                bool success = client.OverwriteDeviceTags(deviceIdList, tags);

                client.Close();

                StopTimer("OverwriteDeviceTags");

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in OverwriteDeviceTags: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends all ids in one timed call. No tag-name flag or other cache flag changes.
        /// </summary>
        public static bool DeleteTaggedPlaylists(List<int> taggedPlaylistIds)
        {
            StartTimer();

            MainServiceClient client = null;
            try
            {
                client = GetClient();

                bool success = client.DeleteTaggedPlaylists(taggedPlaylistIds);

                client.Close();

                StopTimer("DeleteTaggedPlaylists");

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in DeleteTaggedPlaylists: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Passes null for the first three arguments and -1 as the page size, and returns the paged
        /// list whole, timed by the shared Stopwatch.
        /// </summary>
        public static PagedTaggedPlaylistList GetTaggedPlaylists()
        {
            StartTimer();

            MainServiceClient client = null;
            try
            {
                client = GetClient();

                PagedTaggedPlaylistList tps = client.GetTaggedPlaylists(null, null, null, -1);

                client.Close();

                StopTimer("GetTaggedPlaylists");

                return tps;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetTaggedPlaylists: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Looks up the playlist by name with true as the second argument, where
        /// GetTaggedPlaylistId passes false.
        /// </summary>
        public static CalveTor.TaggedPlaylist GetTaggedPlaylist(string taggedPlaylistName)
        {
            StartTimer();

            MainServiceClient client = null;
            try
            {
                client = GetClient();

                CalveTor.TaggedPlaylist tp = client.GetTaggedPlaylistByName(taggedPlaylistName, true);

                client.Close();

                StopTimer("GetTaggedPlaylist");

                return tp;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetTaggedPlaylist: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Fills both out lists, reusing each cached list whose load flag is false and fetching
        /// only the stale ones. The lists handed out are the cache's own instances, so a caller
        /// that edits them edits the cache.
        /// </summary>
        public static void GetAllTagNames(out List<string> contentTagNames, out List<string> deviceTagNames)
        {
            // Cached lists are used only while their load flag is false. Whichever lists are stale
            // are fetched below.
            if (!_contentTagNamesRequireLoad)
                contentTagNames = _contentTagNames;

            if (!_deviceTagNamesRequireLoad)
                deviceTagNames = _deviceTagNames;

            // When both lists are stale they are fetched over one client with two calls, instead
            // of opening two clients.
            if (_contentTagNamesRequireLoad && _deviceTagNamesRequireLoad)
            {
                // The private overload refreshes both fields but leaves the flags alone; they are
                // cleared after this if block.
                GetAllTagNames();
                contentTagNames = _contentTagNames;
                deviceTagNames = _deviceTagNames;
            }
            else if (_contentTagNamesRequireLoad)
            {
                // GetAllContentTagNames clears the content flag itself, and the device list handed
                // out is the existing cache.
                contentTagNames = GetAllContentTagNames();
                deviceTagNames = _deviceTagNames;
            }
            else
            {
                contentTagNames = _contentTagNames;
                // This branch also runs when neither list is stale. In that case
                // GetAllDeviceTagNames returns its cache without a service call.
                deviceTagNames = GetAllDeviceTagNames();
            }

            // Both flags are cleared only after a successful load. If a fetch throws, the flags
            // keep their values and the next call tries again.
            _contentTagNamesRequireLoad = false;
            _deviceTagNamesRequireLoad = false;
        }

        /// <summary>
        /// The public entry point for the content names alone. It loads them once and then returns
        /// the same list until a content tag write marks the cache for reload.
        /// </summary>
        public static List<string> GetAllContentTagNames()
        {
            if (_contentTagNamesRequireLoad == true)
            {
                // The fetched list replaces the cache reference. Callers holding the old list keep
                // stale data.
                _contentTagNames = GetTagNames("[Content].*");
                // The flag is cleared only after GetTagNames returns, so a failed fetch leaves it
                // true and the next call tries again.
                _contentTagNamesRequireLoad = false;
            }
            return _contentTagNames;
        }
        /// <summary>
        /// The device version of GetAllContentTagNames, using the device filter and the device
        /// flag.
        /// </summary>
        public static List<string> GetAllDeviceTagNames()
        {
            if (_deviceTagNamesRequireLoad)
            {
                _deviceTagNames = GetTagNames("[Device].*");
                _deviceTagNamesRequireLoad = false;
            }
            return _deviceTagNames;
        }

        /// <summary>
        /// Runs one timed FindTagNames query with the given filter on a new client and returns the
        /// service's list.
        /// </summary>
        private static List<string> GetTagNames(string filter)
        {
            StartTimer();

            MainServiceClient client = null;
            List<string> tagNames = new List<string>();
            try
            {
                client = GetClient();

                tagNames = client.FindTagNames(filter);

                client.Close();

                // The filter text is included in the timing label so content and device lookups
                // can be told apart in the trace.
                StopTimer("GetTagNames " + filter + " ");

                return tagNames;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetTagNames: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }
        }
        
        /// <summary>
        /// Loads both name lists over one client with two FindTagNames calls. If the device call
        /// fails, the content field has already been replaced, but both flags stay set, so the next
        /// GetAllTagNames fetches both lists again.
        /// </summary>
        private static void GetAllTagNames()
        {
            StartTimer();

            MainServiceClient client = null;
            try
            {
                client = GetClient();

                _contentTagNames = client.FindTagNames("[Content].*");

                _deviceTagNames = client.FindTagNames("[Device].*");

                client.Close();

                StopTimer("GetAllTagNames ");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetAllTagNames: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// A timed create that returns the service's reply and does not change the argument.
        /// retTaggedPlaylist stays null only on paths that throw, so callers always get the reply.
        /// </summary>
        public static CalveTor.TaggedPlaylist CreateTaggedPlaylist(CalveTor.TaggedPlaylist taggedPlaylist)
        {
            StartTimer();

            MainServiceClient client = null;
            CalveTor.TaggedPlaylist retTaggedPlaylist = null;
            try
            {
                client = GetClient();

                retTaggedPlaylist = client.CreateTaggedPlaylist(taggedPlaylist);

                client.Close();

                StopTimer("CreateTaggedPlaylist");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in CreateTaggedPlaylist: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }

            // The return sits after the try block, so it is reached only when no exception
            // occurred.
            return retTaggedPlaylist;
        }

        /// <summary>
        /// A timed update that returns the service's bool. No cache flag is touched.
        /// </summary>
        public static bool UpdateTaggedPlaylist(CalveTor.TaggedPlaylist taggedPlaylist)
        {
            StartTimer();

            MainServiceClient client = null;
            bool retStatus = false;
            try
            {
                client = GetClient();

                retStatus = client.UpdateTaggedPlaylist(taggedPlaylist);

                client.Close();

                StopTimer("UpdateTaggedPlaylist");
            }
            catch (Exception ex)
            {
                // The trace label reads CreateTaggedPlaylist, so update failures are logged under
                // the create label.
                Trace.WriteLine("Exception in CreateTaggedPlaylist: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }
                throw new Exception(ex.Message, ex);
            }

            return retStatus;
        }

        /// <summary>
        /// Returns the CheckTaggedPlaylistName result unchanged. The meaning of true and false is
        /// decided by the service.
        /// </summary>
        public static bool TaggedPlaylistExists(string taggedPlaylistName)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                bool success = client.CheckTaggedPlaylistName(taggedPlaylistName);

                client.Close();

                return success;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in TaggedPlaylistExists: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Resolves a name to an id with a lookup that passes false as the second argument.
        /// </summary>
        public static int GetTaggedPlaylistId(string taggedPlaylistName)
        {
            MainServiceClient client = null;

            try
            {
                client = GetClient();

                CalveTor.TaggedPlaylist tp = client.GetTaggedPlaylistByName(taggedPlaylistName, false);

                client.Close();

                // Returns -1 when no playlist with that name exists. Service errors are thrown,
                // not turned into -1.
                if (tp != null)
                {
                    return tp.Id;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetTaggedPlaylistId: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }
            // Reached only when the lookup returned null. For example, a name that matches no
            // playlist gives -1 here.
            return -1;
        }

        public static bool ApproveTaggedPlaylists(List<int> taggedPlaylistsId)
        {
            // The starting value true is always replaced by the service result, or an exception is
            // thrown.
            bool success = true;

            MainServiceClient client = null;

            try
            {
                client = GetClient();

                // All ids go in one call, with no splitting into blocks.
                success = client.ApproveTaggedPlaylists(taggedPlaylistsId);

                client.Close();

            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ApproveTaggedPlaylists: " + ex.ToString());

                if (client != null)
                {
                    client.Close();
                }

                throw new Exception(ex.Message, ex);
            }

            return success;
        }

        //Stopwatch Diagnostics Services
        private static void StartTimer()
        {
            // A fresh Stopwatch each time means any earlier timing that was never stopped is
            // dropped without output.
            _stopWatch = new System.Diagnostics.Stopwatch();
            _stopWatch.Start();
        }

        /// <summary>
        /// Stops the shared Stopwatch and traces its elapsed time as hours, minutes, seconds and
        /// hundredths. For example, 65.347 seconds prints "00:01:05.34", since 347 milliseconds
        /// divided by 10 gives 34. TimeSpan.Hours leaves out whole days, so a 25-hour run would
        /// show 01.
        /// </summary>
        private static void StopTimer(string title)
        {
            _stopWatch.Stop();
            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = _stopWatch.Elapsed;

            // Format and display the TimeSpan value.
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds,
                ts.Milliseconds / 10);

            // The title is put directly in front of " runTime: ". The labels from GetTagNames
            // already end in a space, so their trace lines have two spaces before runTime.
            Trace.WriteLine(title + " runTime: " + elapsedTime);
        }
    }
}
