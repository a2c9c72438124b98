/*
 * Exposes UIButtonActivate to Lua with a getter and a setter for each of target and state, plus a
 * constructor callback that builds an instance only when the stack holds exactly one value.
 * __Register fills the tables. Each property callback takes the object from stack slot 1, converts
 * between Lua and C# values, and returns how many results it pushed. C# exceptions in any callback
 * become Lua errors carrying the exception text.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using UnityEngine;
    using XLua;

    public class UIButtonActivateWrap
    {
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UIButtonActivate);
            // The last two counts, 2 and 2, equal the two getters and two setters registered
            // below, and they must change together with them.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 2, 2);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "target", _g_get_target);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "state", _g_get_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "target", _s_set_target);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "state", _s_set_state);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
                null, null, null);

            Utils.BeginClassRegister(type, L,  __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// An instance is built only when the stack holds exactly one value. A call that
				// passes one more argument leaves two values, skips construction and reaches the
				// invalid-arguments error below.
				if(LuaDLL.Lua.lua_gettop(L) == 1)
				{
					
					UIButtonActivate gen_ret = new UIButtonActivate();
					// The new object is pushed so Lua receives it as the single result.
					translator.Push(L, gen_ret);
                    
					
					return 1;
				}
				
			}
			catch(Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached when the argument count did not match, not when an exception was thrown.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIButtonActivate constructor!");
        }
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_target(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the UIButtonActivate being read; a wrong type there makes the cast
                // throw into the catch.
                UIButtonActivate gen_to_be_invoked = (UIButtonActivate)translator.FastGetCSObj(L, 1);
			
                translator.Push(L, gen_to_be_invoked.target);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
		
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_state(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIButtonActivate gen_to_be_invoked = (UIButtonActivate)translator.FastGetCSObj(L, 1);
			
                // The C# bool state becomes Lua true or false.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.state);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_target(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIButtonActivate gen_to_be_invoked = (UIButtonActivate)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 with GameObject as the expected type, and the cast
                // throws into the catch if the result is some other type.
                gen_to_be_invoked.target = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_state(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIButtonActivate gen_to_be_invoked = (UIButtonActivate)translator.FastGetCSObj(L, 1);
                // Lua truthiness applies, so any value other than nil or false sets state to true.
                gen_to_be_invoked.state = LuaDLL.Lua.lua_toboolean(L, 2);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
