// Stand-in for the maker's native ROM library (Rom.Api): not the real runtime. Written from the
// callers in src/Internal/Wrapper.cs; see README.md beside this file.
#pragma once
#include <cstdint>
#include <fstream>
#include <functional>
#include <iomanip>
#include <memory>
#include <sstream>
#include <stdexcept>
#include <string>
#include <vector>

#define API extern "C" __attribute__((visibility("default")))

namespace rom {

// Base of every handle: solver and workbench ids and selectable state are kept here.
struct Obj {
    std::string solverId, workbenchId;
    bool enabled = true;
    Obj() = default;
    Obj(const Obj&) = delete;
    Obj& operator=(const Obj&) = delete;
    virtual ~Obj() = default;
    virtual void check() const {}
};

// Error handle returned by every call that fails.
struct Error { std::string message; };

struct Persistable {
    virtual ~Persistable() = default;
    virtual void write(std::ostream& os) const = 0;
    virtual void read(std::istream& is, const std::string& path) = 0;
};

// A container answers with its items as they are at the moment of the call.
struct Container : Obj {
    std::function<std::vector<Obj*>()> items;
};

template <class V> void bindItems(Container& c, const V& vec) {
    c.items = [&vec] {
        std::vector<Obj*> r;
        for (auto& p : vec) r.push_back(p.get());
        return r;
    };
}

inline void fail(const std::string& message) { throw std::runtime_error(message); }

template <class T> T& as(void* h) {
    if (!h) fail("Null handle.");
    T* p = dynamic_cast<T*>(static_cast<Obj*>(h));
    if (!p) fail("Handle is not of the expected kind of object.");
    return *p;
}

template <class F> void* guard(F f) {
    try { f(); return nullptr; }
    catch (const std::exception& e) { return new Error{e.what()}; }
}

inline void* handle(Obj* o) { return o; }

// A table that the managed side hands over: values are kept here until it does, then live in its array.
template <class T> struct Table {
    T* ext = nullptr;
    std::vector<T> kept;
    size_t n = 0;
    void size(size_t count) { n = count; ext = nullptr; kept.assign(count, T()); }
    void set(void* p) {
        ext = static_cast<T*>(p);
        for (size_t i = 0; i < n; i++) ext[i] = kept[i];
        kept.clear();
    }
    T* d() { return ext ? ext : kept.data(); }
    const T* d() const { return ext ? ext : kept.data(); }
    T operator[](size_t i) const { return d()[i]; }
    T& operator[](size_t i) { return d()[i]; }
};

// Plain text reading of the stand-in's own files.
struct Reader {
    std::istream& is;
    explicit Reader(std::istream& s) : is(s) {}
    std::string tok() { std::string s; if (!(is >> s)) fail("Unexpected end of file."); return s; }
    std::string str() { std::string s; if (!(is >> std::quoted(s))) fail("Expected a quoted string."); return s; }
    template <class T> T num() { T v; if (!(is >> v)) fail("Expected a number."); return v; }
    void expect(const std::string& word) {
        std::string s = tok();
        if (s != word) fail("Expected '" + word + "' but read '" + s + "'.");
    }
};

inline std::ostream& q(std::ostream& os, const std::string& s) { return os << std::quoted(s) << ' '; }

template <class T> void writeTable(std::ostream& os, const Table<T>& t) {
    for (size_t i = 0; i < t.n; i++) os << t[i] << ' ';
    os << '\n';
}

template <class T> void readTable(Reader& r, Table<T>& t) {
    for (size_t i = 0; i < t.n; i++) t[i] = r.num<T>();
}

inline std::string text(const Persistable& p) {
    std::ostringstream os;
    os << std::setprecision(17);
    p.write(os);
    return os.str();
}

inline std::ifstream openIn(const std::string& path) {
    std::ifstream in(path, std::ios::binary);
    if (!in) fail("Cannot open file '" + path + "'.");
    return in;
}

inline void writeFile(const std::string& path, const std::string& content) {
    std::ofstream out(path, std::ios::binary);
    if (!out || !(out << content)) fail("Cannot write file '" + path + "'.");
}

// Support of a mesh or of a project: entity type and count, then the entity ids.
struct SupportCfg : Obj {
    int32_t type = 0;
    uint32_t count = 0;
    void check() const override {
        if (solverId.empty()) fail("A support has no solver id.");
    }
};

struct SupportData : Obj {
    SupportCfg* cfg = nullptr;
    std::unique_ptr<SupportCfg> own;
    Table<int32_t> entities;
};

}  // namespace rom
