/* 替身：原生授权引擎 ImagingEngine.dll（Mono 下为 libImagingEngine.so）。总是拒绝：Count 与 State 非零，不给出任何缓冲区 */
#include <stddef.h>

typedef struct
{
    int Count;
    void *Content;
    void *ModelID;
    void *Token;
    int TokenLength;
} ContentV4;

typedef struct
{
    int State;
    void *KeyToken;
    int KeyTokenLength;
} TokenV4;

ContentV4 ImageInit2(const char *licurl, const char *licversion, const char *productid, int *length, int *molength)
{
    ContentV4 content = { 1, NULL, NULL, NULL, 0 };
    return content;
}

void FreeBuffer(void *buffer)
{
}

TokenV4 KeyToken(const char *licurl, const char *newtime)
{
    TokenV4 token = { 1, NULL, 0 };
    return token;
}

TokenV4 Token(const char *licurl, const char *newtime)
{
    TokenV4 token = { 1, NULL, 0 };
    return token;
}
