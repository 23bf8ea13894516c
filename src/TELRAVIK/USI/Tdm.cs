/*
 * Wraps a native store library behind integer handles: each native pointer it obtains
 * (environment, store, element, instance, list entry) is registered in keys_ under an increasing
 * integer, and public methods take and return those integers instead of pointers. A caller opens
 * one store with Open or OpenConfig. These create and cache an environment on first use, reach the
 * store (Open also walks to its root element) and mark the object opened. Later calls use the
 * returned key to navigate relations, list properties and read property or channel values. Values
 * come back from native containers as boxed scalars, typed arrays, strings, or DateTime/TimeSpan
 * parsed from a fixed digit layout. Close releases every registered pointer and allows a new Open;
 * plugin listing, export and URI building go through the cached environment without needing an
 * opened store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace TELRAVIK.USI
{

  /// <summary>
  /// Keys mean something only to the instance that issued them, since each instance holds its own
  /// table and counter.
  /// </summary>
  public class Tdm : IDisposable
  {
    /// <summary>
    /// Maps each handle given out to the native pointer it stands for; Close passes every entry to
    /// Api.usiRelease, the environment pointer included.
    /// </summary>
    private Dictionary<Int32, IntPtr> keys_;
    /// <summary>
    /// Last key issued. It is incremented before use, so the first key is 1 and 0 can mean nothing
    /// was found. Close does not reset it, so keys from an earlier opening never match a later one
    /// and make GetInstance_ throw.
    /// </summary>
    private Int32 nextKey_;
    /// <summary>
    /// Set only after a store root or the config store has been obtained; it blocks a second Open
    /// and gates the release loop in Close.
    /// </summary>
    private Boolean alreadyOpen_;
    /// <summary>
    /// Passed to usiGetEnvironment when the environment is first created.
    /// </summary>
    private UInt32 clientId_;
    /// <summary>
    /// Key of the cached environment, 0 while none has been fetched; GetEnvironment_ fills it and
    /// Close resets it.
    /// </summary>
    private Int32 environment_;

    public Tdm(UInt32 clientId)
    {
      // Each instance calls usiInit here; the matching usiCleanup appears only in the finalizer.
      Api.usiInit();
      alreadyOpen_ = false;
      nextKey_ = 0;
      keys_ = new Dictionary<Int32, IntPtr>();
      clientId_ = clientId;
      environment_ = 0;
    }

    /// <summary>
    /// Close runs first so the registered pointers are handed back to the library before
    /// usiCleanup.
    /// </summary>
    ~Tdm()
    {
      Close();
      Api.usiCleanup();
    }

    /// <summary>
    /// Dispose only closes and leaves usiCleanup to the finalizer, so the object can still be
    /// opened again afterwards.
    /// </summary>
    public virtual void Dispose()
    {
      Close();
    }

    public void Close()
    {
      // Pointers are released only while a store is open; keys created before any successful Open,
      // such as the environment from GetDataPlugins, stay in the table until then.
      if (alreadyOpen_)
        {
          foreach(KeyValuePair<Int32, IntPtr> k in keys_)
          {
        Api.usiRelease(k.Value);
          }
          // Clearing the table and the cached environment key makes the next GetEnvironment_
          // request a fresh environment, because the old pointer was just released with the rest.
          keys_.Clear();
          environment_ = 0;
          alreadyOpen_ = false;
        }
    }

    //----------------------------------

    private Int32 GetKey_(IntPtr element)
    {
      // Pre-increment gives 1, 2, 3 and so on; Dictionary.Add cannot collide because the counter
      // only grows.
      nextKey_++;
      keys_.Add(nextKey_, element);
      return nextKey_;
    }

    private IntPtr GetInstance_(Int32 key)
    {
      IntPtr instance;
      // A missing key, whether 0, never issued, or cleared by Close, ends in ApplicationException
      // rather than a zero pointer.
      if (keys_.TryGetValue(key, out instance) == false)
      {
        throw new System.ApplicationException("Key is no longer valid!");
      }
      return instance;
    }

    //--------------------------------------

    private static void ArrayToObject_<T>(IntPtr array, UInt32 size, ref object target)
    {
      // Copies size elements of T from a native array into a managed T[] and stores it boxed in
      // target.
      T[] typedTarget = new T[0];
      Array.Resize(ref typedTarget, (int)size);
      for (UInt32 l = 0; l < size; l++)
      {
        // Element l sits at byte offset l * Marshal.SizeOf(T); for Int32 and size 3 the reads are
        // at offsets 0, 4 and 8.
        T element = (T)Marshal.PtrToStructure(new IntPtr(array.ToInt64() + l * Marshal.SizeOf(typeof(T))), typeof(T));
        typedTarget[l] = element;
      }
      target = typedTarget;
    }

    /// <summary>
    /// Turns a native string object into a managed String. A zero object or a zero result from
    /// usiStringCStrW both throw; the text returned is the begin field of the tUsiString layout
    /// read from the string object itself.
    /// </summary>
    private String StringCStrW_(IntPtr usString, ref tUsiStatus stat)
    {
      if (IntPtr.Zero == usString)
      {
        throw new System.ApplicationException("USI: 0 pointer instead of string object!");
      }
      IntPtr ptr = Api.usiStringCStrW(usString, ref stat);
      if (IntPtr.Zero == ptr)
      {
        throw new System.ApplicationException("USI: String has no string pointer!");
      }
      tUsiString s = (tUsiString)Marshal.PtrToStructure(usString, typeof(tUsiString));
      return s.begin;
    }

    /// <summary>
    /// Converts a native container into a managed value by element count: one element gives a boxed
    /// scalar, more than one a typed array, and an empty container leaves target as the caller
    /// passed it, which ElementGetPropertyValue relies on to return a bare object. isTimeVal makes
    /// string elements go through GetTime_; callers set it after switching a time bulk to string
    /// retrieval.
    /// </summary>
    private void CopyContainerToObject_(IntPtr src, Boolean isTimeVal, ref object target)
    {
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      UInt32 size = Api.usiContainerSize(src, ref stat);
      if (1 == size)
      {
        tUsiType type = Api.usiContainerGetType(src, ref stat);
        switch (type)
        {
          case tUsiType.eInt8Usi:
            // Boxed as sbyte so the managed value is signed.
            target = (sbyte)Api.usiContainerGetScalarInt8(src, ref stat);
            break;
          case tUsiType.eInt16Usi:
            target = Api.usiContainerGetScalarInt16(src, ref stat);
            break;
          case tUsiType.eInt32Usi:
            target = Api.usiContainerGetScalarInt32(src, ref stat);
            break;
          case tUsiType.eInt64Usi:
            target = Api.usiContainerGetScalarInt64(src, ref stat);
            break;
          case tUsiType.eUInt8Usi:
            target = Api.usiContainerGetScalarUInt8(src, ref stat);
            break;
          case tUsiType.eUInt16Usi:
            target = Api.usiContainerGetScalarUInt16(src, ref stat);
            break;
          case tUsiType.eUInt32Usi:
            target = Api.usiContainerGetScalarUInt32(src, ref stat);
            break;
          case tUsiType.eUInt64Usi:
            target = Api.usiContainerGetScalarUInt64(src, ref stat);
            break;
          case tUsiType.eFloat32Usi:
            target = Api.usiContainerGetScalarFloat32(src, ref stat);
            break;
          case tUsiType.eFloat64Usi:
            target = Api.usiContainerGetScalarFloat64(src, ref stat);
            break;
          case tUsiType.eEnumUsi:
          // Enum values are read in their string form, the same as strings.
          case tUsiType.eStringUsi:
            {
          // string
          IntPtr string_obj = Api.usiContainerGetScalarString(src, ref stat);
          target = isTimeVal ? GetTime_(StringCStrW_(string_obj, ref stat)) : StringCStrW_(string_obj, ref stat);
          Api.usiStringFree(string_obj, ref stat);
            }
            break;
          case tUsiType.eTimeUsi:
            {
          // The container is switched to string type in place before reading, so GetTime_ can
          // parse the digit layout registered in GetEnvironment_.
          Api.usiContainerChangeType(src, tUsiType.eStringUsi, ref stat);
          IntPtr string_obj = Api.usiContainerGetScalarString(src, ref stat);
          target = GetTime_(StringCStrW_(string_obj, ref stat));
          Api.usiStringFree(string_obj, ref stat);
            }
            break;
        }// switch
      }// size==1

      // Separate from the test above; a size of 0 matches neither, so nothing is written.
      if (1 < size)
      {
        tUsiType type = Api.usiContainerGetType(src, ref stat);
        switch (type)
        {
          case tUsiType.eInt8Usi:
            ArrayToObject_<sbyte>(Api.usiContainerGetArrayInt8(src, ref stat), size, ref target);
            break;
          case tUsiType.eInt16Usi:
            ArrayToObject_<short>(Api.usiContainerGetArrayInt16(src, ref stat), size, ref target);
            break;
          case tUsiType.eInt32Usi:
            ArrayToObject_<Int32>(Api.usiContainerGetArrayInt32(src, ref stat), size, ref target);
            break;
          case tUsiType.eInt64Usi:
            ArrayToObject_<Int64>(Api.usiContainerGetArrayInt64(src, ref stat), size, ref target);
            break;
          case tUsiType.eUInt8Usi:
            ArrayToObject_<byte>(Api.usiContainerGetArrayUInt8(src, ref stat), size, ref target);
            break;
          case tUsiType.eUInt16Usi:
            ArrayToObject_<UInt16>(Api.usiContainerGetArrayUInt16(src, ref stat), size, ref target);
            break;
          case tUsiType.eUInt32Usi:
            ArrayToObject_<UInt32>(Api.usiContainerGetArrayUInt32(src, ref stat), size, ref target);
            break;
          case tUsiType.eUInt64Usi:
            ArrayToObject_<UInt64>(Api.usiContainerGetArrayUInt64(src, ref stat), size, ref target);
            break;
          case tUsiType.eFloat32Usi:
            ArrayToObject_<float>(Api.usiContainerGetArrayFloat32(src, ref stat), size, ref target);
            break;
          case tUsiType.eFloat64Usi:
            ArrayToObject_<double>(Api.usiContainerGetArrayFloat64(src, ref stat), size, ref target);
            break;
          case tUsiType.eEnumUsi:
          case tUsiType.eStringUsi:
            // With isTimeVal each element becomes a DateTime or a TimeSpan, so the result is
            // object[] rather than String[], and one array can hold both if some entries have year
            // 0.
            if (!isTimeVal)
            {
              String[] typedTarget = new String[0];
              Array.Resize(ref typedTarget, (int)size);
              for (UInt32 l = 0; l < size; l++)
              {
                IntPtr str = Api.usiContainerGetStringByIndex(src, l, ref stat);
                typedTarget[l] = StringCStrW_(str, ref stat);
              }
              target = typedTarget;
            }
            else
            {
              object[] typedTarget = new object[0];
              Array.Resize(ref typedTarget, (int)size);
              for (UInt32 l = 0; l < size; l++)
              {
                IntPtr str = Api.usiContainerGetStringByIndex(src, l, ref stat);
                typedTarget[l] = GetTime_(StringCStrW_(str, ref stat));
              }
              target = typedTarget;
            }
            break;
          case tUsiType.eTimeUsi:
            {
          // Same in-place switch to strings as the scalar case, then each element is parsed with
          // GetTime_.
          Api.usiContainerChangeType(src, tUsiType.eStringUsi, ref stat);
          object[] typedTarget = new object[0];
          Array.Resize(ref typedTarget, (int)size);
          for (UInt32 l = 0; l < size; l++)
          {
            IntPtr str = Api.usiContainerGetStringByIndex(src, l, ref stat);
            typedTarget[l] = GetTime_(StringCStrW_(str, ref stat));
          }
          target = typedTarget;
            }
            break;
        }// switch
      }// size>1
    }

    /// <summary>
    /// Parses digits laid out as YYYYMMDDhhmmssfff, reading only as far as the string length
    /// allows; month and day default to 1 and the other parts to 0. A year of 0 yields a TimeSpan
    /// instead of a DateTime.
    /// </summary>
    private object GetTime_(String src)
    {
      Int32 datelen = src.Length;
      Int32 year = 0;
      Int32 month = 1;
      Int32 day = 1;
      Int32 hour = 0;
      Int32 minu = 0;
      Int32 sec = 0;
      Int32 frac = 0;
      // For "00000000103015" (length 14) the year is 0, hour 10, minute 30, second 15 and fraction
      // 0, giving TimeSpan 10:30:15; month and day are parsed but not used.
      if (datelen >= 4)
      {
        year = Int32.Parse(src.Substring(0, 4));
      }
      if (datelen >= 6)
      {
        month = Int32.Parse(src.Substring(4, 2));
      }
      if (datelen >= 8)
      {
        day = Int32.Parse(src.Substring(6, 2));
      }
      if (datelen >= 10)
      {
        hour = Int32.Parse(src.Substring(8, 2));
      }
      if (datelen >= 12)
      {
        minu = Int32.Parse(src.Substring(10, 2));
      }
      if (datelen >= 14)
      {
        sec = Int32.Parse(src.Substring(12, 2));
      }
      // The three fraction digits need length 17; at length 15 or 16 they are ignored and
      // milliseconds stay 0.
      if (datelen >= 17)
      {
        frac = Int32.Parse(src.Substring(14, 3));
      }
      // DateTime cannot hold year 0, so such values become a TimeSpan; the five-argument TimeSpan
      // constructor takes days first and frac as milliseconds.
      return year == 0 ? (object)new TimeSpan(0, hour, minu, sec, frac) : new DateTime(year, month, day, hour, minu, sec, frac);
    }

    /// <summary>
    /// Returns the cached environment key, creating and registering the environment only on first
    /// use.
    /// </summary>
    private Int32 GetEnvironment_()
    {
      if (environment_ != 0)
        return environment_;
      Int32 key = 0;
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;

      // Client description sent along with clientId_ and Api.NI_USI_VERSION.
      IntPtr clientInfo = Api.usiStringCreateW(".net Interface", ref stat);
      IntPtr env = Api.usiGetEnvironment(clientId_, clientInfo, Api.NI_USI_VERSION, ref stat);
      Api.usiStringFree(clientInfo, ref stat);

      if (IntPtr.Zero != env)
        {
          key = GetKey_(env);
          
          // format string time
          IntPtr tStr = Api.usiStringCreateW("YYYYMMDDhhmmssfff", ref stat);
          // Sets the environment parameter usiFormatStringTime to the pattern GetTime_ slices, so
          // times read as strings follow that layout; the temporary container and strings are
          // released right after.
          IntPtr tCon = Api.usiCreateContainer(ref stat);
          Api.usiContainerSetScalarString(tCon, tStr, ref stat);
          Api.usiStringFree(tStr, ref stat);
          IntPtr fName = Api.usiStringCreateW("usiFormatStringTime", ref stat);
          Api.usiEnvironmentSetParameter(env, fName, tCon, ref stat);
          Api.usiStringFree(fName, ref stat);
          Api.usiRelease(tCon);
        }

      // stat is shared by every call above, so a non-success status left by any of them, the
      // parameter setup included, throws here.
      if ((tUsiStatus.eUSI_SUCCESS != stat) || (IntPtr.Zero == env))
      {
        throw new System.ApplicationException("USI: Unable to get environment!");
      }

      // Cached only on success; Close sets it back to 0.
      environment_ = key;
      return key;
    }

    /// <summary>
    /// Connects a file through one store type and returns its key, or 0 when no store comes back;
    /// it does not throw on a failed connect, which lets Open try the next type.
    /// </summary>
    private Int32 EnvironmentConnectFileNT_(Int32 environment, String filename, String storeType, tUsiOpenMode openmode, String taggedmodel)
    {
      Int32 key = 0;
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr env = GetInstance_(environment);
      IntPtr fileName = Api.usiStringCreateW(filename, ref stat);
      IntPtr type = Api.usiStringCreateW(storeType, ref stat);
      IntPtr model = Api.usiStringCreateW(taggedmodel, ref stat);
      IntPtr store = Api.usiEnvironmentConnectFile(env, fileName, type, (UInt32)openmode, model, IntPtr.Zero, ref stat);
      Api.usiStringFree(fileName, ref stat);
      Api.usiStringFree(type, ref stat);
      Api.usiStringFree(model, ref stat);
      if (IntPtr.Zero != store)
      {
        key = GetKey_(store);
      }
      return key;
    }

    /// <summary>
    /// Queries the configuration store for the names of store types that accept the file's
    /// extension.
    /// </summary>
    private string[] GetPluginTypes_(string filename)
    {
      string[] res = new string[0];
      string ext = Path.GetExtension(filename);
      // Path.GetExtension keeps the dot: "a.dat" gives ".dat", reduced here to "dat". A name
      // without an extension returns an empty array, which Open turns into an exception.
      if (ext.Length > 0 && ext[0] == '.')
      {
        ext = ext.Substring(1);
      }
      if (ext.Length == 0)
      {
        return res;
      }

      Int32 environment = GetEnvironment_();
      IntPtr env = GetInstance_(environment);

      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      //build config
      IntPtr configName = Api.usiStringCreateW("ni.usi.config.datastore", ref stat);
      IntPtr config = Api.usiEnvironmentConnectStoreName(env, configName, IntPtr.Zero, ref stat);
      Api.usiStringFree(configName, ref stat);

      if ((stat != tUsiStatus.eUSI_SUCCESS) || (IntPtr.Zero == config))
      {
        throw new System.ApplicationException("Usi: Unable to open config!");
      }
      
      // The extension is placed into the query text as given; the selector asks for system=0,
      // model 'TDM_1_0', importsupported=1 and a matching filefilters.extension, and returns the
      // name attribute of each hit.
      IntPtr xPath = Api.usiStringCreateW("/##data_store_manager.storetypes(system=0 model='TDM_1_0' importsupported=1 filefilters.extension@='" + ext + "').name", ref stat);
      IntPtr storeTypesCon = Api.usiNodeGetValue(config, xPath, ref stat);
      Api.usiStringFree(xPath, ref stat);
      // A zero result container means no match and leaves the array empty.
      if (IntPtr.Zero != storeTypesCon)
      {
        UInt32 size = Api.usiContainerSize(storeTypesCon, ref stat);
        if (size > 0)
        {
          Array.Resize(ref res, (int)size);
          for (UInt32 l = 0; l < size; l++)
          {
            IntPtr str = Api.usiContainerGetStringByIndex(storeTypesCon, l, ref stat);
            res[l] = StringCStrW_(str, ref stat);
          }
        }
        Api.usiRelease(storeTypesCon);
      }
      // The config store is released on every path that passes the check above.
      Api.usiRelease(config);
      return res;
    }


    /// <summary>
    /// Tries each store type registered for the extension, in the order the query returned them,
    /// stops at the first that connects and returns the key of the store's /##tdm_root element.
    /// </summary>
    public Int32 Open(String filename, tUsiOpenMode openmode)
    {
      if (alreadyOpen_ == true)
      {
        throw new System.ApplicationException("Usi: Already opened!");
      }

      Int32 environment = GetEnvironment_();

      // get DataStoreTypes from configuration
      string[] pluginTypes = GetPluginTypes_(filename);
      if (pluginTypes.Length == 0)
      {
        throw new System.ApplicationException("Usi: No plugin registered for file extension!");
      }

      // try to load the each plugintype for the plugin and try to open the file
      Int32 tdm = 0;
      foreach (string type in pluginTypes)
      {
        tdm = EnvironmentConnectFileNT_(environment, filename, type, openmode, "");
        if (tdm != 0)
        {
          break;
        }
      }
      // Reached only when every candidate type failed to connect.
      if (tdm == 0)
      {
        throw new System.ApplicationException("Usi: Unable to open store!");
      }

      Int32 root = ElementGetRelation_(tdm, "/##tdm_root");
      // Marked open only after the root lookup succeeded, since ElementGetRelation_ throws
      // otherwise.
      alreadyOpen_ = true;
      return root;
    }

    /// <summary>
    /// Opens the configuration store itself and returns the store's own key, not a root element. If
    /// no store comes back the key is 0 and the object is still marked open; GetInstance_ rejects
    /// that 0 in later calls.
    /// </summary>
    public Int32 OpenConfig()
    {
      if (alreadyOpen_ == true)
      {
        throw new System.ApplicationException("Already opened!");
      }

      Int32 environment = GetEnvironment_();
      Int32 node = EnvironmentConnectNameNT_(environment, "ni.usi.config.datastore");
      alreadyOpen_ = true;
      return node;
    }

    /// <summary>
    /// Same contract as EnvironmentConnectFileNT_ but connects by store name: the new key on
    /// success, 0 otherwise.
    /// </summary>
    private Int32 EnvironmentConnectNameNT_(Int32 environment, String storeName)
    {
      Int32 key = 0;
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr env = GetInstance_(environment);
      IntPtr name = Api.usiStringCreateW(storeName, ref stat);
      IntPtr store = Api.usiEnvironmentConnectStoreName(env, name, IntPtr.Zero, ref stat);
      Api.usiStringFree(name, ref stat);
      if (IntPtr.Zero != store)
      {
        key = GetKey_(store);
      }
      return key;
    }

    /// <summary>
    /// Skips the configuration lookup and tries only the given store type.
    /// </summary>
    public Int32 Open(String filename, String storeType, tUsiOpenMode openmode)
    {
      if (alreadyOpen_ == true)
      {
        throw new System.ApplicationException("Already opened!");
      }

      Int32 environment = GetEnvironment_();
      Int32 tdm = EnvironmentConnectFileNT_(environment, filename, storeType, openmode, "");

      if (tdm == 0)
      {
        throw new System.ApplicationException("Usi: Unable to open store!");
      }
      Int32 root = ElementGetRelation_(tdm, "/##tdm_root");
      alreadyOpen_ = true;
      return root;
    }

    /// <summary>
    /// Follows a path from an element to one related instance and registers it; unlike the connect
    /// helpers it throws when nothing is found or the status is not success.
    /// </summary>
    private Int32 ElementGetRelation_(Int32 node, string path)
    {
      Int32 key = 0;
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr instance = GetInstance_(node);
      IntPtr pathString = Api.usiStringCreateW(path, ref stat);
      IntPtr related = Api.usiNodeGetInstance(instance, pathString, ref stat);
      Api.usiStringFree(pathString, ref stat);
      if (IntPtr.Zero != related)
      {
        key = GetKey_(related);
      }
      if ((tUsiStatus.eUSI_SUCCESS != stat) || (IntPtr.Zero == related))
      {
        throw new System.ApplicationException("Usi: Unable to get related element!");
      }
      return key;
    }

    /// <summary>
    /// Follows a path to a list of related instances and returns one new key per instance. An
    /// instance already known under another key still gets a new one, so the table grows with each
    /// call until Close.
    /// </summary>
    public Int32[] ElementGetRelations(Int32 element, String path)
    {
      int[] result = new int[0];

      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr elem = GetInstance_(element);
      IntPtr pathString = Api.usiStringCreateW(path, ref stat);
      IntPtr list = Api.usiNodeGetInstList(elem, pathString, ref stat);
      Api.usiStringFree(pathString, ref stat);
      if ((tUsiStatus.eUSI_SUCCESS != stat) || (IntPtr.Zero == list))
      {
        throw new System.ApplicationException("Usi: Unable to get related elements!");
      }

      UInt32 size = Api.usiInstListSize(list, ref stat);
      if (size > 0)
      {
        Array.Resize(ref result, (int)size);
      }

      // Reset so that the check after the loop reflects only the usiInstListGetAt calls.
      stat = tUsiStatus.eUSI_SUCCESS;
      for (UInt32 i = 0; i < size; i++)
      {
        IntPtr inst = Api.usiInstListGetAt(list, i, ref stat);
        if (tUsiStatus.eUSI_SUCCESS != stat)
        {
          // Stops at the first failing index; the list is still released before the exception
          // below.
          break;
        }
        result[i] = GetKey_(inst);
      }
      Api.usiRelease(list);

      if (tUsiStatus.eUSI_SUCCESS != stat)
      {
        throw new System.ApplicationException("Usi: unable to get instances from list!");
      }
      return result;
    }

    /// <summary>
    /// Collects property names from two sources: the attributes of the element's entity in the
    /// store's model, minus those typed as instances, followed by the element's own instance
    /// attributes.
    /// </summary>
    public String[] ElementGetPropertyNames(Int32 element)
    {
      List<String> properties = new List<String>();
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr elem = GetInstance_(element);

      // Walks element, store, model, entity; each intermediate pointer is released once the next
      // one is obtained.
      IntPtr store = Api.usiInstanceGetStore(elem, ref stat);
      IntPtr model = Api.usiStoreGetModel(store, ref stat);
      Api.usiRelease(store);
      IntPtr entity = Api.usiModelGetEntityOfInstance(model, elem, ref stat);
      Api.usiRelease(model);

      IntPtr conAttr = Api.usiEntityListAttributes(entity, ref stat);
      UInt32 i = Api.usiContainerSize(conAttr, ref stat);
      for (UInt32 k = 0; k < i; k++)
      {
        IntPtr str = Api.usiContainerGetStringByIndex(conAttr, k, ref stat);
        // hack: exlude instance attribues
        if (tUsiType.eInstanceUsi != Api.usiEntityGetAttributeType(entity, str, ref stat))
        {
          properties.Add(StringCStrW_(str, ref stat));
        }
      }
      Api.usiRelease(entity);
      Api.usiRelease(conAttr);

      IntPtr conInst = Api.usiInstanceGetInstanceAttributes(elem, ref stat);
      Int32 j = (Int32)Api.usiContainerSize(conInst, ref stat);
      for (Int32 l = 0; l < j; l++)
      {
        IntPtr str = Api.usiContainerGetStringByIndex(conInst, (UInt32)l, ref stat);
        properties.Add(StringCStrW_(str, ref stat));
      }
      Api.usiRelease(conInst);

      // Copies the list into an array in insertion order, model attributes first.
      string[] result = new String[0];
      Array.Resize(ref result, properties.Count);
      int m = 0;
      foreach (string s in properties)
      {
        result[m++] = s;
      }

      return result;
    }

    /// <summary>
    /// Reads all values of one property: one value comes back boxed, several as an array, time
    /// values as DateTime or TimeSpan. When the property is absent or has no values the result is a
    /// plain new object(), which ElementGetPropertyValueIfExists_ detects by its exact type.
    /// </summary>
    public Object ElementGetPropertyValue(Int32 element, String propertyName)
    {
      Object cObj = new object();
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr elem = GetInstance_(element);
      IntPtr name = Api.usiStringCreateW(propertyName, ref stat);

      // usiInstanceGetBulk reports into its own status variable, so its outcome never reaches
      // stat; an absent property shows up only as a zero bulk.
      tUsiStatus status = tUsiStatus.eUSI_SUCCESS;
      IntPtr bulk = Api.usiInstanceGetBulk(elem, name, ref status);
      Api.usiStringFree(name, ref stat);
      if (IntPtr.Zero != bulk)
      {
        if (Api.usiBulkSize(bulk, ref stat) > 0)
        {
          bool timeFlag = false;
          // Time bulks are told to hand out strings, and the flag makes CopyContainerToObject_
          // parse them back with GetTime_.
          if (tUsiType.eTimeUsi == Api.usiBulkGetType(bulk, ref stat))
          {
        Api.usiBulkSetRetrievalType(bulk, tUsiType.eStringUsi, ref stat);
        timeFlag = true;
          }
          IntPtr cont = Api.usiBulkGetValues(bulk, ref stat);
          if (IntPtr.Zero != cont)
          {
        CopyContainerToObject_(cont, timeFlag, ref cObj);
        Api.usiRelease(cont);
          }
        }
        Api.usiRelease(bulk);
      }

      return cObj;
    }

    /// <summary>
    /// A property counts as existing when usiInstanceGetBulk returns a non-zero bulk; its values
    /// are not read.
    /// </summary>
    public Boolean ElementDoesPropertyExist(Int32 element, String propertyName)
    {
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr elem = GetInstance_(element);
      IntPtr name = Api.usiStringCreateW(propertyName, ref stat);
      IntPtr bulk = Api.usiInstanceGetBulk(elem, name, ref stat);
      Api.usiStringFree(name, ref stat);
      if (IntPtr.Zero == bulk)
      {
        return false;
      }
      Api.usiRelease(bulk);
      return true;
    }

    /// <summary>
    /// Reaches the channel's group, the group's typed matrix and the channel's bulk in that matrix
    /// to report element type and value count. A missing group throws; a missing matrix or bulk
    /// leaves eNoTypeUsi and 0.
    /// </summary>
    public void ChannelGetTypeAndSize(Int32 channel, out tUsiType type, out UInt64 size)
    {
      type = tUsiType.eNoTypeUsi;
      size = 0;
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr instance = GetInstance_(channel);
      IntPtr path = Api.usiStringCreateW("group", ref stat);
      IntPtr group = Api.usiNodeGetInstance(instance, path, ref stat);
      Api.usiStringFree(path, ref stat);
      if (IntPtr.Zero == group)
      {
        throw new System.ApplicationException("USI: unable to get group!");
      }

      // ChannelGetValues passes the same argument, so both methods read the same bulk.
      IntPtr matrix = Api.usiInstanceGetTypedMatrix(group, 2, ref stat);
      if (IntPtr.Zero != matrix)
      {
        IntPtr bulk = Api.usiMatrixGetBulk(matrix, instance, ref stat);
        if (IntPtr.Zero != bulk)
        {
          type = Api.usiBulkGetType(bulk, ref stat);
          size = Api.usiBulkSize64(bulk, ref stat);
          Api.usiRelease(bulk);
        }

        Api.usiRelease(matrix);
      }

      Api.usiRelease(group);
    }

    /// <summary>
    /// Reads up to count values after skipping skip, through the same group, matrix and bulk chain
    /// as ChannelGetTypeAndSize. Only the status of usiBulkGetValuesSubset decides the exception at
    /// the end, which comes after every pointer is released; a missing matrix or bulk returns a
    /// plain object.
    /// </summary>
    public object ChannelGetValues(Int32 channel, UInt64 skip, UInt64 count)
    {
      Object cObj = new object();
      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      tUsiStatus res = tUsiStatus.eUSI_SUCCESS;
      IntPtr instance = GetInstance_(channel);
      IntPtr path = Api.usiStringCreateW("group", ref stat);
      IntPtr group = Api.usiNodeGetInstance(instance, path, ref stat);
      Api.usiStringFree(path, ref stat);
      if (IntPtr.Zero == group)
      {
        throw new System.ApplicationException("unable to get group!");
      }

      IntPtr matrix = Api.usiInstanceGetTypedMatrix(group, 2, ref stat);
      if (IntPtr.Zero != matrix)
      {
        IntPtr bulk = Api.usiMatrixGetBulk(matrix, instance, ref stat);
        if (IntPtr.Zero != bulk)
        {
          // get the raw string if value is time
          bool timeFlag = false;
          if (tUsiType.eTimeUsi == Api.usiBulkGetType(bulk, ref stat))
          {
        Api.usiBulkSetRetrievalType(bulk, tUsiType.eStringUsi, ref stat);
        timeFlag = true;
          }

          IntPtr cont = Api.usiBulkGetValuesSubset(bulk, skip, count, ref res);
          if (IntPtr.Zero != cont)
          {
        CopyContainerToObject_(cont, timeFlag, ref cObj);
        Api.usiRelease(cont);
          }

          Api.usiRelease(bulk);
        }

        Api.usiRelease(matrix);
      }

      Api.usiRelease(group);

      if (tUsiStatus.eUSI_SUCCESS != res)
      {
        throw new System.ApplicationException("Usi: Error occured on retrieving values!");
      }
      return cObj;
    }

    /// <summary>
    /// Returns defaultValue when ElementGetPropertyValue yields null or its bare-object marker;
    /// otherwise the value as read, whose type need not be T.
    /// </summary>
    private object ElementGetPropertyValueIfExists_<T>(Int32 element, String propertyName, T defaultValue)
    {
      Object obj = ElementGetPropertyValue(element, propertyName);
      if (obj == null || obj.GetType() == typeof(object))
      {
        obj = defaultValue;
      }
      return obj;
    }

    /// <summary>
    /// Returns false with all outputs at their defaults when wf_samples is absent; otherwise reads
    /// each waveform property, falling back to the same default for each one that is missing.
    /// </summary>
    public Boolean ChannelGetWaveFormProperties(Int32 channel, out Int32 wf_samples, out double wf_increment, out double wf_start_offset,
                                                out string wf_xname, out string wf_xunit_string, out string wf_time_pref, out object wf_start_time)
    {
      wf_samples = 0;
      wf_increment = double.NaN;
      wf_start_offset = double.NaN;
      wf_xname = "NoName";
      wf_xunit_string = "";
      wf_time_pref = "relative";
      wf_start_time = new System.DateTime(1904, 1, 1);

      if (false == ElementDoesPropertyExist(channel, "wf_samples"))
      {
        return false;
      }
      // These casts unbox, so each stored value must already have the exact target type; a
      // wf_samples read back as Int16, for example, throws InvalidCastException.
      wf_samples = (Int32)ElementGetPropertyValueIfExists_<Int32>(channel, "wf_samples", 0);
      wf_increment = (double)ElementGetPropertyValueIfExists_<double>(channel, "wf_increment", double.NaN);
      wf_start_offset = (double)ElementGetPropertyValueIfExists_<double>(channel, "wf_start_offset", double.NaN);
      wf_xname = (string)ElementGetPropertyValueIfExists_<string>(channel, "wf_xname", "NoName");
      wf_xunit_string = (string)ElementGetPropertyValueIfExists_<string>(channel, "wf_xunit_string", "");
      wf_time_pref = (string)ElementGetPropertyValueIfExists_<string>(channel, "wf_time_pref", "relative");
      // Kept as object because GetTime_ can yield a TimeSpan as well as a DateTime.
      wf_start_time = ElementGetPropertyValueIfExists_<object>(channel, "wf_start_time", new System.DateTime(1904, 1, 1));
      return true;
    }

    /// <summary>
    /// Lists store types in the configuration store whose filefilters.extension is '*', optionally
    /// limited by name, and fills one DataPlugin per listed instance with name, description, filter
    /// names, type, version, two flags and, if asked, icon bytes.
    /// </summary>
    public DataPlugin[] GetDataPlugins(bool withIcons, List<string> pluginFilter)
    {
      DataPlugin[] dataPlugins = new DataPlugin[0];

      int environment = GetEnvironment_();
      IntPtr env = GetInstance_(environment);

      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;

      //build config
      IntPtr configName = Api.usiStringCreateW("ni.usi.config.datastore", ref stat);
      IntPtr config = Api.usiEnvironmentConnectStoreName(env, configName, IntPtr.Zero, ref stat);
      Api.usiStringFree(configName, ref stat);

      if ((stat != tUsiStatus.eUSI_SUCCESS) || (IntPtr.Zero == config))
      {
        throw new System.ApplicationException("Usi: Unable to open config!");
      }
      string filter = "";
      // With names "a" and "b" the filter becomes " and (name='a' or name='b')", appended inside the
      // store type selector. Names are inserted as given.
      if(pluginFilter.Count > 0)
        {
          filter += string.Format(" and (name='{0}'", pluginFilter[0]);
          for(int k = 1; k < pluginFilter.Count; k++)
        {
          filter += string.Format(" or name='{0}'", pluginFilter[k]);
        }
          filter += ")";
        }


      // This selector joins its conditions with "and", and the filter text built above sits just
      // before the closing parenthesis.
      IntPtr xPath = Api.usiStringCreateW(string.Format("/##data_store_manager.storetypes(system=0 and model='TDM_1_0' and importsupported=1 and filefilters.extension='*'{0})", filter), ref stat);
      IntPtr storeTypesCon = Api.usiNodeGetInstList(config, xPath, ref stat);
      Api.usiStringFree(xPath, ref stat);
      if (IntPtr.Zero != storeTypesCon)
      {
        uint size = Api.usiInstListSize(storeTypesCon, ref stat);
        Array.Resize(ref dataPlugins, (int)size);
        // The array is sized to the list, so an entry whose instance comes back zero keeps its
        // default fields.
        for (uint l = 0; l < size; l++)
        {
          IntPtr type = Api.usiInstListGetAt(storeTypesCon, l, ref stat);
          if (IntPtr.Zero != type)
          {
        // get name
        IntPtr attribute = Api.usiStringCreateW("name", ref stat);
        IntPtr text = Api.usiNodeGetScalarString(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);
        if (IntPtr.Zero != text)
        {
          dataPlugins[l].name = StringCStrW_(text, ref stat);
          Api.usiStringFree(text, ref stat);
        }

        // get description
        attribute = Api.usiStringCreateW("description", ref stat);
        text = Api.usiNodeGetScalarString(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);
        if (IntPtr.Zero != text)
        {
          dataPlugins[l].description = StringCStrW_(text, ref stat);
          Api.usiStringFree(text, ref stat);
        }

        // get extensions
        dataPlugins[l].extensions = new List<string>();
        attribute = Api.usiStringCreateW("filefilters.name", ref stat);
        IntPtr fileFilters = Api.usiNodeGetValue(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);
        if (IntPtr.Zero != fileFilters)
        {
          UInt32 filterCount = Api.usiContainerSize(fileFilters, ref stat);
          for (UInt32 o = 0; o < filterCount; o++)
          {
            IntPtr ext = Api.usiContainerGetStringByIndex(fileFilters, o, ref stat);
            dataPlugins[l].extensions.Add(StringCStrW_(ext, ref stat));
          }
          Api.usiRelease(fileFilters);
        }

        // get type
        attribute = Api.usiStringCreateW("type", ref stat);
        text = Api.usiNodeGetScalarString(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);
        if (IntPtr.Zero != text)
        {
          dataPlugins[l].type = StringCStrW_(text, ref stat);
          Api.usiStringFree(text, ref stat);
        }

        //get version
        attribute = Api.usiStringCreateW("version", ref stat);
        text = Api.usiNodeGetScalarString(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);
        if (IntPtr.Zero != text)
        {
          dataPlugins[l].version = StringCStrW_(text, ref stat);
          Api.usiStringFree(text, ref stat);
        }

        //gte document plugin flag
        attribute = Api.usiStringCreateW("documentplugin", ref stat);
        // Any non-zero integer is read as true.
        dataPlugins[l].isDocumentPlugin = 0 != Api.usiNodeGetScalarInt32(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);

        //gte protected flag
        attribute = Api.usiStringCreateW("protected", ref stat);
        dataPlugins[l].isProtected = 0 != Api.usiNodeGetScalarInt32(type, attribute, ref stat);
        Api.usiStringFree(attribute, ref stat);

        // get icon
        if (withIcons)
        {
          attribute = Api.usiStringCreateW("icon", ref stat);
          IntPtr icon = Api.usiNodeGetValue(type, attribute, ref stat);
          Api.usiStringFree(attribute, ref stat);
          if (IntPtr.Zero != icon)
          {
            object cObj = new object();
            // A multi-element container becomes a typed array and passes the IEnumerable test; a
            // one-byte icon comes back as a scalar and leaves icon unset. Cast<byte> needs the
            // elements to be bytes.
            this.CopyContainerToObject_(icon, false, ref cObj);
            IEnumerable enumerable = cObj as IEnumerable;
            if (enumerable != null)
            {
              dataPlugins[l].icon = enumerable.Cast<byte>().ToArray();
            }
            Api.usiRelease(icon);
          }
        }
        Api.usiRelease(type);
          }
        }
        Api.usiRelease(storeTypesCon);
      }
      Api.usiRelease(config);

      return dataPlugins;
    }

    /// <summary>
    /// Passes the named plugins and the target path to the environment's data plugin manager, with
    /// the two flags as 1 or 0, releases the temporaries, then throws if stat is not success.
    /// </summary>
    public void ExportDataPlugins(String targetPath, String[] pluginNames, bool encryptScripts, bool adjustExportDate = false)
    {
      Int32 environment = GetEnvironment_();
      IntPtr env = GetInstance_(environment);

      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr pluginCon = Utils.StringArrayToUsiContainer(pluginNames);
      IntPtr target = Api.usiStringCreateW(targetPath, ref stat);

      IntPtr pluginMgr = Api.usiEnvironmentGetDataPluginMgr(env, ref stat);
      Api.usiDataPluginMgrExportDataPlugins(pluginMgr, target, pluginCon, (encryptScripts ? 1u : 0u), (adjustExportDate ? 1u : 0u), ref stat);
      Api.usiRelease(pluginCon);
      Api.usiRelease(pluginMgr);
      Api.usiStringFree(target, ref stat);
      if (tUsiStatus.eUSI_SUCCESS != stat)
      {
        throw new System.ApplicationException("Usi: Unable to export data plugins!");
      }
    }

    /// <summary>
    /// Builds a string container holding three entries per store definition and asks the data
    /// plugin manager for a URI string built from it and the plugin names.
    /// </summary>
    public string CreateUriString(string[] pluginNames, StoreDefinition[] storeDefinitions, bool encryptScripts)
    {
      Int32 environment = GetEnvironment_();
      IntPtr env = GetInstance_(environment);

      tUsiStatus stat = tUsiStatus.eUSI_SUCCESS;
      IntPtr pluginCon = Utils.StringArrayToUsiContainer(pluginNames);
      IntPtr storeCon = Api.usiCreateContainer(ref stat);
      Api.usiContainerChangeType(storeCon, tUsiType.eStringUsi, ref stat);
      // Each definition takes name, parameter and plugin name in that order; with two definitions
      // the container holds 6 entries, indices 0 to 2 for the first and 3 to 5 for the second.
      Api.usiContainerResize(storeCon, (uint)(storeDefinitions.Length * 3), ref stat);

      for (int k = 0; k < storeDefinitions.Length; k++)
      {
        IntPtr name = Api.usiStringCreateW(storeDefinitions[k].name, ref stat);
        IntPtr param = Api.usiStringCreateW(storeDefinitions[k].parameter, ref stat);
        IntPtr plugin = Api.usiStringCreateW(storeDefinitions[k].dataPluginName, ref stat);
        Api.usiContainerSetStringByIndex(storeCon, (uint)(k * 3), name, ref stat);
        Api.usiContainerSetStringByIndex(storeCon, (uint)(k * 3 + 1), param, ref stat);
        Api.usiContainerSetStringByIndex(storeCon, (uint)(k * 3 + 2), plugin, ref stat);
        Api.usiStringFree(name, ref stat);
        Api.usiStringFree(param, ref stat);
        Api.usiStringFree(plugin, ref stat);
      }

      IntPtr pluginMgr = Api.usiEnvironmentGetDataPluginMgr(env, ref stat);
      IntPtr storeTypeName = Api.usiDataPluginMgrCreateUriString(pluginMgr, pluginCon, storeCon, (encryptScripts ? 1u : 0u), ref stat);
      // StringCStrW_ throws if the manager returned no string; no other status in this method
      // raises an error.
      string result = StringCStrW_(storeTypeName, ref stat);
      Api.usiStringFree(storeTypeName, ref stat);
      Api.usiRelease(pluginMgr);

      Api.usiRelease(pluginCon);
      Api.usiRelease(storeCon);

      return result;
    }

  }
}
