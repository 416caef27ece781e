/*
 * Keeps a registry that maps decoder types to either a ready decoder object or a
 * CreateDecoderCallback factory, and hands out decoders by type. Registrations go into one lazily
 * created table keyed by RuntimeTypeHandle. GetDecoder first checks a second table of decoders
 * already built by callbacks, and only on a miss calls the factory and caches what it returns.
 * Registered instances are returned straight from the registration table and are never cached.
 * Dispose releases both tables, disposing cached decoders and any registered entry that is
 * IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Soft.VideoBase;

namespace Soft.VideoBase.DecoderContainers
{
    class DecoderContainer : IVideoDecoderContainer, IVideoDecoderProvider, IDisposable
    {
        /// <summary>
        /// Registration table: each value is a decoder object, a CreateDecoderCallback, or null
        /// after a callback returned an instance of the wrong type.
        /// </summary>
        private Dictionary<RuntimeTypeHandle, Object> _CreateDecoderCallbackTable = null; 
        /// <summary>
        /// Decoders built by callbacks, cached so each callback runs at most once per type while
        /// its entry lasts.
        /// </summary>
        private Dictionary<RuntimeTypeHandle, IVideoDecoder> _DecoderTable = null; 
        private IVideoDecoder _Parent; 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DecoderContainer(IVideoDecoder parent)
        {
            _Parent = parent;
        }

        /// <summary>
        /// Both getters create their table on demand, so use after Dispose, which nulls the fields,
        /// starts from an empty table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<RuntimeTypeHandle, Object> GetCreateDecoderCallbackTable()
        {
            if (_CreateDecoderCallbackTable == null)
            {
                _CreateDecoderCallbackTable = new Dictionary<RuntimeTypeHandle, Object>();
            }
            return _CreateDecoderCallbackTable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<RuntimeTypeHandle, IVideoDecoder> GetDecoderTable()
        {
            if (_DecoderTable == null)
            {
                _DecoderTable = new Dictionary<RuntimeTypeHandle, IVideoDecoder>();
            }
            return _DecoderTable;
        }

        /// <summary>
        /// Accepts any object assignable to type; a CreateDecoderCallback passed through this
        /// overload skips that check and is later treated as a factory by GetDecoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void AddDecoder(Type type, Object decoder)
        {
            if (type == null)
            {
                throw new ArgumentNullException("IVideoDecoder type can not be null");
            }
            if (decoder == null)
            {
                throw new ArgumentNullException("IVideoDecoder instance can not be null");
            }
            if(!(decoder is CreateDecoderCallback) && !type.IsAssignableFrom(decoder.GetType())) 
            {
                throw new ArgumentException(String.Format("IVideoDecoder instance type cannot be assigned to {0}", type.FullName));
            }
            // Each type can be registered once; RemoveDecoder must run before the type is
            // registered again.
            if (GetCreateDecoderCallbackTable().ContainsKey(type.TypeHandle))
            {
                throw new ArgumentException(String.Format("Duplicated IVideoDecoder type {0}", type.FullName));
            }
            GetCreateDecoderCallbackTable()[type.TypeHandle] = decoder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void AddDecoder(Type type, CreateDecoderCallback callback)
        {
            if (type == null)
            {
                throw new ArgumentNullException("IVideoDecoder type can not be null");
            }
            if (callback == null)
            {
                throw new ArgumentNullException("CreateDecoderCallback delegate can not be null");
            }
            if (GetCreateDecoderCallbackTable().ContainsKey(type.TypeHandle))
            {
                throw new ArgumentException(String.Format("Duplicated IVideoDecoder type {0}", type.FullName));
            }
            GetCreateDecoderCallbackTable()[type.TypeHandle] = callback;
        }

        /// <summary>
        /// Only the registration is dropped; a decoder already cached for this type stays in the
        /// decoder table, and GetDecoder keeps returning it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void RemoveDecoder(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("IVideoDecoder type can not be null");
            }
            GetCreateDecoderCallbackTable().Remove(type.TypeHandle); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true); 
        }

        /// <summary>
        /// With disposing false nothing is released. Both loops run before the fields are nulled,
        /// so each cached decoder and each disposable registered object is disposed in one pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_DecoderTable != null)
                {
                    foreach (RuntimeTypeHandle th in _DecoderTable.Keys)
                    {
                        IVideoDecoder dec = _DecoderTable[th]; 
                        if (dec != null)
                        {
                            dec.Dispose(); 
                        }
                    }
                    _DecoderTable = null; 
                }
                if (_CreateDecoderCallbackTable != null)
                {
                    foreach (Object o in _CreateDecoderCallbackTable.Values)
                    {
                        if (o is IDisposable)
                        {
                            ((IDisposable)o).Dispose(); 
                        }
                    }
                    _CreateDecoderCallbackTable = null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public IVideoDecoder GetDecoder(Type type)
        {
            IVideoDecoder dec = null; 
            // The cache is checked first, so a type's callback runs only when no built decoder is
            // cached for it.
            if (!GetDecoderTable().TryGetValue(type.TypeHandle, out dec)) //not born
            {
                Object o = null; 
                if (GetCreateDecoderCallbackTable().TryGetValue(type.TypeHandle, out o))
                {
                    // Factory path: the callback gets this container and the requested type, and
                    // its result is cached only if it is an instance of that type.
                    if (o is CreateDecoderCallback)
                    {
                        dec = ((CreateDecoderCallback)o)(this, type); 
                        if (dec != null)
                        {
                            if (type.IsAssignableFrom(dec.GetType()))
                            {
                                GetDecoderTable()[type.TypeHandle] = dec; 
                            }
                            else
                            {
                                // A result of the wrong type replaces the registration with null,
                                // so later calls return null without calling the factory again;
                                // this call still returns the result.
                                GetCreateDecoderCallbackTable()[type.TypeHandle] = null; 
                            }
                        }
                    }
                    else if (o != null)
                    {
                        // A registered instance is returned as is, or null if it does not
                        // implement IVideoDecoder.
                        dec = o as IVideoDecoder;
                    }
                }
            }
            return dec; 
        }
        
        /// <summary>
        /// Lists every registered type, including entries set to null by GetDecoder, in dictionary
        /// enumeration order; each get builds a new array.
        /// </summary>
        public Type[] DecoderTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int i = 0; 
                Type[] ret = new Type[GetCreateDecoderCallbackTable().Count];
                foreach (RuntimeTypeHandle th in GetCreateDecoderCallbackTable().Keys)
                {
                    ret[i++] = Type.GetTypeFromHandle(th);
                }
                return ret; 
            }
        }
    }   
}
